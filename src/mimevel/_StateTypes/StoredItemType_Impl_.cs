// StoredItemType_Impl_: the kinds of stored items.
namespace mimevel._StateTypes
{
	public sealed class StoredItemType_Impl_
	{
		/// <summary>
		/// The forge kind of a stored item kind: "armor" and "amulet" are the same names in the
		/// forge; any other kind has no forge kind and throws.
		/// </summary>
		public static string toForgeItemType(string storedItemType)
		{
			if (( string.Equals(storedItemType, "armor") || string.Equals(storedItemType, "amulet") ))
			{
				return storedItemType;
			}
			
			throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Not a forge item type: ", storedItemType), null));
		}
		
		
	}
}
