/*
 * A non-generic ICommand with only a cast method, and a generic ICommand<T> extending it that adds
 * execute taking a typed argument.
 */
namespace mimevel.core
{
	[haxe.lang.GenericInterface(typeof(global::mimevel.core.ICommand<object>))]
	public interface ICommand : haxe.lang.IHxObject, haxe.lang.IGenericObject
	{
		#pragma warning disable 109
		object mimevel_core_ICommand_cast<T_c>();
		#pragma warning restore 109
	}
	
	public interface ICommand<T> : haxe.lang.IHxObject, global::mimevel.core.ICommand, haxe.lang.IGenericObject
	{
		
		#pragma warning disable 109
		void execute(T args);
		#pragma warning restore 109
	}
}
