// AcceptQuestCommand: the player takes an accessible quest (args quest_id, time).
namespace mimevel.commands.first_line
{
	public class AcceptQuestCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public AcceptQuestCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public AcceptQuestCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// The quest module refuses a quest that is not accessible or already taken; the accepted
		/// entry starts the complete conditions at the time given.
		/// </summary>
		public virtual void execute(object args)
		{
			global::haxe.root.globals.context.quest.acceptQuest(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "quest_id", 648609624, true)), global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true));
		}
		
		
	}
}
