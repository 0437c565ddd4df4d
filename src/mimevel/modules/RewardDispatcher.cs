// RewardDispatcher: hands one reward {type, def_name, count, reason} to the right store.
namespace mimevel.modules
{
	public class RewardDispatcher : global::haxe.lang.HxObject
	{
		public RewardDispatcher(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public RewardDispatcher()
		{
		}
		
		
		/// <summary>
		/// The types are those of the reward definitions: "simple_resource" (a plain balance such
		/// as game_balance), "resource" (player.resources), "egg" and "decor" (map items put in the
		/// item storage), "armor" and "amulet" (the forge while it has room, else the item
		/// storage). A missing count is 1.
		/// </summary>
		public virtual void receiveReward(object reward, double time)
		{
			string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward, "type", 1292432058, true));
			string defName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward, "def_name", 69454405, true));
			object countValue = global::haxe.lang.Runtime.getField(reward, "count", 1248019663, false);
			int count = ( (countValue == null) ? 1 : global::haxe.lang.Runtime.toInt(countValue) );
			global::haxe.root.Array<object> reason = ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(reward, "reason", 2090667972, false)) ))) );
			object amounts = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			global::haxe.root.Reflect.setField(amounts, defName, count);
			switch (type)
			{
				case "simple_resource":
				{
					global::haxe.root.globals.context.player.change_resource_balance(amounts, true, reason, null, new global::haxe.lang.Null<bool>(true, true));
					break;
				}
				
				case "resource":
				{
					global::haxe.root.globals.context.player.resources.addResources(amounts, reason, default(global::haxe.lang.Null<int>), new global::haxe.lang.Null<bool>(true, true));
					break;
				}
				
				case "egg":
				case "decor":
				{
					this.store("map_item", defName, count);
					break;
				}
				
				case "armor":
				case "amulet":
				{
					int i = 0;
					while (( i < count ))
					{
						i++;
						if (global::haxe.root.globals.context.forge.hasFreeStorageSpace())
						{
							global::haxe.root.globals.context.forge.createForgeItem(type, defName, new global::haxe.lang.Null<bool>(false, true));
						}
						else
						{
							this.store(type, defName, 1);
						}
					}
					
					break;
				}
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Unknown reward type ", type), null));
				}
			}
		}
		
		
		public virtual void store(string itemType, string typeId, int count)
		{
			int i = 0;
			while (( i < count ))
			{
				i++;
				global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat("player.item_storage.items.", global::haxe.lang.Runtime.toString(global::haxe.root.globals.context.player.itemsStorage.incremenId())), global::mimevel.core.DataStorage.record(new object[]{"item_type", itemType, "type_id", typeId}));
			}
		}
		
		
	}
}
