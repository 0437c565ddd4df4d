// CollectQuestRewardCommand: a completed quest gives its reward and is done (args quest_id, data, time, archipelago_id; QuestRewardTool).
namespace mimevel.commands.first_line
{
	public class CollectQuestRewardCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public CollectQuestRewardCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public CollectQuestRewardCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// As the tutorial skip finishes a quest (SkipTutorialCommand.completeQuests): completed
		/// becomes done, then the complete effects and rewards.resources are paid under one
		/// collect_quest_reward reason. Each of rewards.items is placed where the player put it
		/// (data."0", "1"... coords and rotation), in the state the placing tool shows (2).
		/// </summary>
		public virtual void execute(object args)
		{
			string questId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "quest_id", 648609624, true));
			double time = global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true);
			// The quest is marked done before anything is paid, so the rewards below follow only
			// once markCompletedQuestDone returns.
			global::haxe.root.globals.context.quest.markCompletedQuestDone(questId);
			object data = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"quests", questId}));
			// One reason is built and shared by the effects and the resource payment, so both are
			// booked under the same quest.
			global::haxe.root.Array<object> reason = global::mimevel.modules._Reason.Reason_Impl_.CreateCollectQuestReward(questId);
			// The quest definition must have complete.effects, and they run at the command's time.
			global::haxe.root.globals.context.actionEffects.handle(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "complete", 2143813817, false), "effects", 776725698, false), time, reason, default(global::haxe.lang.Null<int>));
			object rewards = global::haxe.lang.Runtime.getField(data, "rewards", 733865508, false);
			// Resources are paid only when the quest has rewards with a resources field, and they
			// are paid with no item id.
			if (( ( rewards != null ) && global::haxe.root.Reflect.hasField(rewards, "resources") ))
			{
				global::haxe.root.globals.context.player.change_resource_balance(global::haxe.lang.Runtime.getField(rewards, "resources", 967890917, true), true, reason, null, new global::haxe.lang.Null<bool>(true, true));
			}
			
			// items is null when there are no rewards, and the loop below then places nothing.
			global::haxe.root.Array<object> items = ( ( rewards != null ) ? ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(rewards, "items", 1108126720, false)) ))) ) : null );
			// Every rewarded item goes to the same archipelago, or to null when archipelago_id is
			// absent.
			string archipelago = ( global::haxe.root.Reflect.hasField(args, "archipelago_id") ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "archipelago_id", 1064340661, true)) : null );
			int i = 0;
			while (( ( items != null ) && ( i < items.length ) ))
			{
				// args.data must carry one entry per reward item; a reward with three items needs
				// keys for indexes 0, 1 and 2, each holding coords and rotation.
				object place = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(args, "data", 1113806378, true), global::haxe.root.Std.@string(i));
				object item = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				global::haxe.root.Reflect.setField(item, "type_id", global::haxe.lang.Runtime.toString(items[i]));
				global::haxe.root.Reflect.setField(item, "coords", global::CopyObject.copyObject<object>(global::haxe.lang.Runtime.getField(place, "coords", 1216652318, true)));
				global::haxe.root.Reflect.setField(item, "rotation", global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(place, "rotation", 143015230, true)));
				// The state holds only state_id 2, with no start_time or duration, unlike bought
				// items, which start in state 0 at a time.
				global::haxe.root.Reflect.setField(item, "state", global::mimevel.core.DataStorage.record(new object[]{"state_id", ((double) (2) )}));
				global::haxe.root.globals.context.map.items.addItem(item, archipelago);
				 ++ i;
			}
			
		}
		
		
	}
}
