// Armors module: armour experience per level, and the amulets part.
namespace mimevel.modules
{
	public class Armors : global::haxe.lang.HxObject
	{
		public Armors(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Armors()
		{
			this.amulets = new global::mimevel.modules.Amulets();
		}
		
		
		public global::mimevel.modules.Amulets amulets;
		
		/// <summary>
		/// The experience an armour of the rarity needs at the level: the augment definition's
		/// required_xp.&lt;rarity&gt;[level], 0 past the list's end.
		/// </summary>
		public virtual double calculateRequiredXP(object augmentDef, int level, string rarity)
		{
			object table = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(augmentDef, "required_xp", 232903448, true), rarity);
			global::haxe.root.Array<object> levels = ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (table) ))) );
			return ( ( ( level < 0 ) || ( level >= levels.length ) ) ? 0.0 : global::haxe.lang.Runtime.toDouble(levels[level]) );
		}
		
		
	}
}
