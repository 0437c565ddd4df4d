/*
 * Casts an ICommand through its own cast method, giving null for a null command.
 */
using haxe.lang;
namespace mimevel.core
{
	public class ICommand__Statics_
	{
		
		public static object __hx_cast<T_c_c>(global::mimevel.core.ICommand me)
		{
			unchecked
			{
				return ( (me != null) ? (me.mimevel_core_ICommand_cast<T_c_c>()) : default(object) );
			}
		}
		
	}
}
