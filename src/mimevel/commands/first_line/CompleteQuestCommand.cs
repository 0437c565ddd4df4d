// CompleteQuestCommand: an accepted quest whose conditions are all met becomes completed (args quest_id).
namespace mimevel.commands.first_line
{
	public class CompleteQuestCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public CompleteQuestCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public CompleteQuestCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// complete_quest leaves the condition check to its caller (Quest.cs), so it is made here:
		/// a condition not yet complete (nor bought) refuses the quest.
		/// </summary>
		public virtual void execute(object args)
		{
			string questId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "quest_id", 648609624, true));
			if (( ( questId != null ) && ! (global::haxe.root.globals.context.quest.allConditionsAreComplete(questId, "accepted")) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Quest conditions are not complete: ", questId), default(string)));
			}
			
			global::haxe.root.globals.context.quest.complete_quest(questId);
		}
		
		
	}
}
