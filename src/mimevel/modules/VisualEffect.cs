// VisualEffect module: asks the client to show the resources an item gave.
namespace mimevel.modules
{
	public class VisualEffect : global::haxe.lang.HxObject
	{
		public VisualEffect(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public VisualEffect()
		{
		}
		
		
		/// <summary>
		/// A "show_resource_effects" event with the source item, the resources and the effect kind.
		/// </summary>
		public virtual void showResourceEffects(int item_id, object resources, int kind)
		{
			global::haxe.root.globals.context.storage.set_event("show_resource_effects", global::mimevel.core.DataStorage.record(new object[]{"resources", resources, "type", ((double) (kind) ), "item_id", ((double) (item_id) )}));
		}
		
		
	}
}
