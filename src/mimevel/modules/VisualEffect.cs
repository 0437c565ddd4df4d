// Stand-in for the shared logic's missing VisualEffect module: asks the client to show the resources an item gave.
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
			global::haxe.root.globals.context.storage.set_event("show_resource_effects", new global::haxe.lang.DynamicObject(new int[]{967890917}, new object[]{resources}, new int[]{1292432058, 1602280135}, new double[]{kind, item_id}));
		}
		
		
	}
}
