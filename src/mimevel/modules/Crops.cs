// Crops module: planting a crop on a farm.
namespace mimevel.modules
{
	public class Crops : global::haxe.lang.HxObject
	{
		public Crops(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Crops()
		{
		}
		
		
		/// <summary>
		/// Pays the crop's buy_cost and puts a new crop (map.crops.&lt;id&gt;), growing in its state 0, on the farm
		/// (the farm's crop_id). A farm that already grows a crop throws farm_is_busy.
		/// </summary>
		public virtual int plantCrop(int farmId, string cropType, double time)
		{
			global::haxe.root.globals.context.map.checkItemExists(farmId);
			string farm = global::haxe.lang.Runtime.concat("map.items.", global::haxe.lang.Runtime.toString(farmId));
			if (global::haxe.root.globals.context.storage.has_property(global::haxe.lang.Runtime.concat(farm, ".crop_id")))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Farm is busy ", global::haxe.lang.Runtime.toString(farmId)), "farm_is_busy"));
			}
			
			object cost = global::CopyObject.copyObject<object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", cropType, "buy_cost"})));
			global::haxe.root.globals.context.market.buy(cropType, cost, global::mimevel.modules._Reason.Reason_Impl_.CreateBuy(cropType), new global::haxe.lang.Null<bool>(true, true));
			object state = global::mimevel.core.DataStorage.record(new object[]{"start_time", ((double) (time) ), "duration", ((double) (global::haxe.root.globals.context.map.stateDuration(cropType, 0)) ), "state_id", ((double) (0) )});
			object crop = global::mimevel.core.DataStorage.record(new object[]{"state", state, "type_id", cropType, "location_id", ((double) (farmId) )});
			int cropId = global::haxe.root.globals.context.map.items.addItemAt("map.crops.", crop, null);
			global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(farm, ".crop_id"), cropId);
			return cropId;
		}
		
		
	}
}
