// ClearNewTokensCounterCommand: the dragon book was opened, so no token is new any more (no args).
namespace mimevel.commands.first_line
{
	public class ClearNewTokensCounterCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public ClearNewTokensCounterCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ClearNewTokensCounterCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// Sets player.new_tokens_counter, the count of tokens got since the book was last opened,
		/// to 0.
		/// </summary>
		public virtual void execute(object args)
		{
			global::haxe.root.globals.context.storage.set_property("player.new_tokens_counter", 0);
		}
		
		
	}
}
