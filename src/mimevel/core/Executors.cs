// Executors: the table from each command name to its command class.
namespace mimevel.core
{
	/// <summary>
	/// Maps each command name to an ExecutorRecord of one of three kinds: a command class
	/// (register), a guild module method (registerGuild) or a plain action (registerFunction).
	/// </summary>
	public class Executors : global::haxe.lang.HxObject
	{
		public Executors(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Each name is the command class name without "Command", in snake case, as the client
		/// sends it ("feed_dragon", "buy_next_state", "first_time_game_center_reward").
		/// </summary>
		public Executors()
		{
			// classBindings is made empty here, before any register call writes into it.
			this.classBindings = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// Every registration writes by name with setField, so a name registered twice keeps
			// the last record.
			this.register("clean_obstacle", typeof(global::mimevel.commands.first_line.CleanObstacleCommand));
			this.register("clean_obstacle_dragon", typeof(global::mimevel.commands.first_line.CleanObstacleDragonCommand));
			this.register("feed_dragon", typeof(global::mimevel.commands.first_line.FeedDragonCommand));
			this.register("first_time_facebook_reward", typeof(global::mimevel.commands.first_line.FirstTimeFacebookRewardCommand));
			this.register("first_time_game_center_reward", typeof(global::mimevel.commands.first_line.FirstTimeGameCenterRewardCommand));
			this.register("get_deferred_reward", typeof(global::mimevel.commands.first_line.GetDeferredRewardCommand));
			this.register("get_month_daily_reward", typeof(global::mimevel.commands.first_line.GetMonthDailyRewardCommand));
			this.register("gift_for_review_status_report", typeof(global::mimevel.commands.first_line.GiftForReviewStatusReportCommand));
			this.register("guild_use_guild_service_result", typeof(global::mimevel.commands.first_line.Guild_UseGuildServiceResultCommand));
			this.register("skip_tutorial", typeof(global::mimevel.commands.first_line.SkipTutorialCommand));
			this.register("buy_map_item", typeof(global::mimevel.commands.first_line.BuyMapItemCommand));
			this.register("buy_next_state", typeof(global::mimevel.commands.first_line.BuyNextStateCommand));
			this.register("click", typeof(global::mimevel.commands.first_line.ClickCommand));
			this.register("buy_egg", typeof(global::mimevel.commands.first_line.BuyEggCommand));
			this.register("hatch_dragon", typeof(global::mimevel.commands.first_line.HatchDragonCommand));
			this.register("tick_map_item", typeof(global::mimevel.commands.first_line.TickMapItemCommand));
			this.register("sell", typeof(global::mimevel.commands.first_line.SellCommand));
			this.register("move", typeof(global::mimevel.commands.first_line.MoveCommand));
			this.register("upgrade", typeof(global::mimevel.commands.first_line.UpgradeCommand));
			this.register("clear_new_tokens_counter", typeof(global::mimevel.commands.first_line.ClearNewTokensCounterCommand));
			this.register("accept_quest", typeof(global::mimevel.commands.first_line.AcceptQuestCommand));
			this.register("complete_quest", typeof(global::mimevel.commands.first_line.CompleteQuestCommand));
			this.register("collect_quest_reward", typeof(global::mimevel.commands.first_line.CollectQuestRewardCommand));
			this.register("send_gift", typeof(global::mimevel.commands.first_line.SendGiftCommand));
			this.register("send_wish", typeof(global::mimevel.commands.first_line.SendWishCommand));
			// The guild commands run the player's guild module (context.player.guild); those marked
			// in-guild are refused outside a guild. They run and commit on the device like the others.
			string[] guildCommands = new string[]{"createGuild", "joinOpenGuild", "respondInvite", "requestEntry", "updateMute", "updatePreferences", "receiveInvitation", "setFriends", "sendPrivateMessage", "requestFriendship", "respondRequestFriendship"};
			// These records get onlyInGuild true; each string is both the guild method invoked and
			// the source of the command name.
			string[] inGuildCommands = new string[]{"changeGuild", "leaveGuild", "removeGuild", "kick", "assignNewRole", "becomeHead", "announcementAdd", "announcementDelete", "sendMessage", "sendHelpRequest", "respondHelp", "recieveHelp", "respondRequestEntry", "wipeHelps", "invite", "releaseHelpCooldown", "fillSelfEnergyHelpRequest"};
			foreach (string method in guildCommands)
			{
				this.registerGuild(method, false);
			}
			
			foreach (string method in inGuildCommands)
			{
				this.registerGuild(method, true);
			}
			
			// The library and event manager commands run the modules' methods by the names the
			// client's facades send (LibrarySharedLogicCommands, EventManagerSharedLogicCommands).
			this.registerFunction("library_buy_book", (object args) => global::haxe.root.globals.context.player.library.buyBook(args));
			this.registerFunction("library_use_book", (object args) => global::haxe.root.globals.context.player.library.useBook(args));
			this.registerFunction("library_roll_upgrade", (object args) => global::haxe.root.globals.context.player.library.rollUpgrade(args));
			// The tutorial actions ignore args.
			this.registerFunction("library_start_tutorial", (object args) => global::haxe.root.globals.context.player.library.startTutorial());
			this.registerFunction("library_finish_tutorial", (object args) => global::haxe.root.globals.context.player.library.finishTutorial());
			this.registerFunction("event_manager_start_event", (object args) => global::haxe.root.globals.context.event_manager.startEvent(args));
			this.registerFunction("event_manager_end_event", (object args) => global::haxe.root.globals.context.event_manager.endEvent(args));
			// The expiry time comes from the args field named Time and is handed to
			// delete_all_expired.
			this.registerFunction("event_manager_delete_expired_quests", (object args) => global::haxe.root.globals.context.quest.delete_all_expired(global::haxe.lang.Runtime.getField_f(args, "Time", 936769581, true)));
			// plant_crop plants the crop type on the farm (args farm_id, type_id, time; DialogCropSelectionViewModel).
			this.registerFunction("plant_crop", (object args) => global::haxe.root.globals.context.map.crops.plantCrop(((int) (global::haxe.lang.Runtime.getField_f(args, "farm_id", 1177429508, true)) ), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "type_id", 2027188096, true)), global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true)));
			// set_friend_help keeps the habitats chosen on a friend's map for the player to help with
			// (args friend_id, items; SharedController.CreateSuns) under player.friend_help.<friend_id>.
			this.registerFunction("set_friend_help", (object args) => global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat("player.friend_help.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "friend_id", global::haxe.lang.FieldLookup.hash("friend_id"), true))), global::haxe.lang.Runtime.getField(args, "items", global::haxe.lang.FieldLookup.hash("items"), true)));
			// clean_claws passes the args time to the event manager's cleanClaws.
			this.registerFunction("clean_claws", (object args) => global::haxe.root.globals.context.event_manager.cleanClaws(global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true)));
			
			// The DLF commands keep the names the client sends.
			this.register("DLFStartBattle", typeof(global::mimevel.commands.dlf.DLFStartBattleCommand));
			this.register("DLFTurnAction", typeof(global::mimevel.commands.dlf.DLFTurnActionCommand));
			this.register("DLFEndBattle", typeof(global::mimevel.commands.dlf.DLFEndBattleCommand));
			this.register("DLFUpdateLeague", typeof(global::mimevel.commands.dlf.DLFUpdateLeagueCommand));
			this.register("DLFUpdateEnergy", typeof(global::mimevel.commands.dlf.DLFUpdateEnergyCommand));
			// The DLF names are not snake case, so isRegistered("dlf_set_battle_team") is false
			// while isRegistered("DLFSetBattleTeam") is true.
			this.register("DLFSetBattleTeam", typeof(global::mimevel.commands.dlf.DLFSetBattleTeamCommand));
		}
		
		
		/// <summary>
		/// The single shared table, built when the class is first used; isRegistered always reads
		/// this instance, not any other Executors created later.
		/// </summary>
		public static global::mimevel.core.Executors instance = new global::mimevel.core.Executors();
		
		/// <summary>
		/// Command name to its ExecutorRecord.
		/// </summary>
		public object classBindings;
		
		/// <summary>
		/// True when the shared instance has a record under name, whether it is a class, guild or
		/// function record.
		/// </summary>
		public static bool isRegistered(string name)
		{
			return global::haxe.root.Reflect.hasField(global::mimevel.core.Executors.instance.classBindings, name);
		}
		
		
		/// <summary>
		/// "guild_" and the module method in snake case ("guild_create_guild", "guild_kick").
		/// </summary>
		public virtual void registerGuild(string method, bool inGuild)
		{
			// Each capital letter gets an underscore before it and the result is lowercased; for
			// example, "sendHelpRequest" becomes guild_send_help_request and "becomeHead" becomes
			// guild_become_head.
			string name = "guild_" + global::System.Text.RegularExpressions.Regex.Replace(method, "([A-Z])", "_$1").ToLowerInvariant();
			// The action invokes the guild method by its camel-case name with args as its one
			// argument, reading context.player.guild at call time.
			global::System.Action<object> run = (object args) => global::haxe.root.globals.context.player.guild.__hx_invokeField(method, 0, new global::haxe.root.Array<object>(new object[]{args}));
			global::mimevel.core.ExecutorRecord record = new global::mimevel.core.ExecutorRecord(name, null, run);
			// onlyInGuild is set after construction, and the record holds no class, only the
			// action.
			record.onlyInGuild = inGuild;
			global::haxe.root.Reflect.setField(this.classBindings, name, record);
		}
		
		
		/// <summary>
		/// Same record shape as a guild record, but onlyInGuild is left as the constructor sets it.
		/// </summary>
		public virtual void registerFunction(string name, global::System.Action<object> run)
		{
			global::haxe.root.Reflect.setField(this.classBindings, name, new global::mimevel.core.ExecutorRecord(name, null, run));
		}
		
		
		/// <summary>
		/// Class records hold no action, and the record is returned so a caller can adjust it after
		/// registration.
		/// </summary>
		public virtual global::mimevel.core.ExecutorRecord register(string name, global::System.Type executorClass)
		{
			global::mimevel.core.ExecutorRecord record = new global::mimevel.core.ExecutorRecord(name, executorClass, null);
			global::haxe.root.Reflect.setField(this.classBindings, name, record);
			return record;
		}
		
		
		/// <summary>
		/// An executor that makes a new command of the registered class for each run.
		/// </summary>
		public virtual object getExecutor(string name)
		{
			// The name must be registered; Reflect.field gives the stored record, and only its
			// executorClass is used.
			global::mimevel.core.ExecutorRecord record = ((global::mimevel.core.ExecutorRecord) (global::haxe.root.Reflect.field(this.classBindings, name)) );
			return new global::mimevel.core.Executors.ClassExecutor(record.executorClass);
		}
		
		
		/// <summary>
		/// Holds only a command class, and every execute makes a fresh instance, so nothing a
		/// command stores on itself survives between runs.
		/// </summary>
		public class ClassExecutor : global::mimevel.core.ICommandExecutor
		{
			public ClassExecutor(global::System.Type executorClass)
			{
				this.executorClass = executorClass;
			}
			
			
			public global::System.Type executorClass;
			
			/// <summary>
			/// Activator.CreateInstance uses the public parameterless constructor, which every
			/// command class shown has; the instance is cast to ICommand&lt;object&gt; and given
			/// the args.
			/// </summary>
			public void execute(object args)
			{
				((global::mimevel.core.ICommand<object>) (global::System.Activator.CreateInstance(this.executorClass)) ).execute(args);
			}
			
			
		}
		
		
	}
}
