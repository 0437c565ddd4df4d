// Guild module (context.player.guild): the player's guild kept at
// "guild" and the player's own guild state at "guild_local", the guild commands that change them, the
// guild queries (each can* check throws the error_code a command would fail with) and the guild
// service results.
using haxe.lang;
using haxe.root;

namespace mimevel.modules
{
	/// <summary>
	/// Queries (can*) only read storage and throw the error code. Commands call their query first
	/// and then write storage, so a failing check changes nothing.
	/// </summary>
	public class Guild : global::haxe.lang.HxObject
	{
		public Guild(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Guild()
		{
		}
		
		
		/// <summary>
		/// Reads globals.context.storage on every access, so it follows whatever context is
		/// current.
		/// </summary>
		private static global::mimevel.core.DataStorage S
		{
			get { return globals.context.storage; }
		}
		
		
		public virtual bool isInGuild()
		{
			// Membership is judged only by the presence of guild.guild_id.
			return S.has_property("guild.guild_id");
		}
		
		
		public virtual string currentGuildId()
		{
			object id = S.getProperty("guild.guild_id", false);
			return ( (id == null) ? null : Runtime.toString(id) );
		}
		
		
		/// <summary>
		/// 0 outside a guild.
		/// </summary>
		public virtual int currentGuildLevel()
		{
			return ((int) (Player.amountAt("guild.level")) );
		}
		
		
		/// <summary>
		/// The stored number uses the guildType mapping: 0 Open, 1 ByRequest, 2 Closed.
		/// </summary>
		public virtual int currentGuildType()
		{
			return ((int) (Player.amountAt("guild.guild_type")) );
		}
		
		
		/// <summary>
		/// The player's own id, as the server's init options give it.
		/// </summary>
		public virtual string me()
		{
			return Runtime.toString(S.getProperty("options.uid", false));
		}
		
		
		public virtual string roleOf(string userId)
		{
			// Gives "NotInGuild" both for a non-member and when the player has no guild at all.
			object role = S.getProperty("guild.guild_members." + userId + ".guild_role", false);
			return ( (role == null) ? "NotInGuild" : Runtime.toString(role) );
		}
		
		
		/// <summary>
		/// Read from the defs at guilds.guild_options.&lt;name&gt;.
		/// </summary>
		private static object option(string name)
		{
			return globals.context.defs.searchProperty(new Array<object>(new object[]{"guilds", "guild_options", name}));
		}
		
		
		/// <summary>
		/// Returns null when the argument is missing. intArg below gives 0 instead.
		/// </summary>
		private static string arg(object args, string name)
		{
			object @value = Reflect.field(args, name);
			return ( (@value == null) ? null : Runtime.toString(@value) );
		}
		
		
		private static int intArg(object args, string name)
		{
			object @value = Reflect.field(args, name);
			return ( (@value == null) ? 0 : Runtime.toInt(@value) );
		}
		
		
		private static void fail(string code)
		{
			// The code serves as both the message and the error code.
			throw HaxeException.wrap(new Error(code, code));
		}
		
		
		private static void check(bool condition, string code)
		{
			if ( ! (condition) )
			{
				fail(code);
			}
			
		}
		
		
		/// <summary>
		/// GuildType arrives as its name (Open, ByRequest, Closed) or its number.
		/// </summary>
		private static int guildType(object @value)
		{
			string text = Runtime.toString(@value);
			if (text == "Open") return 0;
			if (text == "ByRequest") return 1;
			if (text == "Closed") return 2;
			// Any other text is read as a number. For example, "ByRequest" gives 1, and "2" gives
			// 2.
			return Runtime.toInt(@value);
		}
		
		
		private int membersCount()
		{
			object members = S.getProperty("guild.guild_members", false);
			return ( (members == null) ? 0 : Reflect.fields(members).length );
		}
		
		
		private bool isOfficer(string userId)
		{
			string role = this.roleOf(userId);
			// Only Head and Elder count as officers.
			return role == "Head" || role == "Elder";
		}
		
		
		/// <summary>
		/// The next id of a guild item (positive) or of a private item (negative).
		/// </summary>
		private int nextId(bool shared)
		{
			// Guild ids count up (1, 2, ...) and private ids count down (-1, -2, ...). The counter
			// is read after it changes.
			string path = ( shared ? "guild.last_item_id" : "guild_local.last_item_id" );
			Player.addAt(path, ( shared ? 1.0 : -1.0 ), false);
			return ((int) (Player.amountAt(path)) );
		}
		
		
		private static object lifetime()
		{
			// Messages made here never expire.
			return global::mimevel.core.DataStorage.record(new object[]{"creation_time", globals.context.execution_time, "can_expire", false, "duration", 0});
		}
		
		
		/// <summary>
		/// A chat message kept in the guild: {$metaType, id, lifetime, ...fields}.
		/// </summary>
		private int postMessage(string metaType, object[] fields)
		{
			// The id comes from the shared guild counter, so chat messages and announcements use
			// one sequence.
			int id = this.nextId(true);
			object message = global::mimevel.core.DataStorage.record(fields);
			// These are set after the fields, so they win over fields of the same name.
			Reflect.setField(message, "$metaType", metaType);
			Reflect.setField(message, "id", id);
			Reflect.setField(message, "lifetime", lifetime());
			S.set_property("guild.chat.messages." + id, message);
			return id;
		}
		
		
		private static object member(string role)
		{
			return global::mimevel.core.DataStorage.record(new object[]{"guild_role", role, "helps_count", 0});
		}
		
		
		// Queries: each returns normally when allowed and throws the error code otherwise.
		
		public virtual void canCreateGuild(object args)
		{
			check( ! (this.isInGuild()), "user_has_guild");
			string name = arg(args, "Name");
			// The dialog asks before a name is typed (GuildCreateViewModel.CanCreateGuild): a name is checked when given.
			check(( ( name == null ) || ( name.Length >= 3 ) && ( name.Length <= 30 ) && ! (name.StartsWith(" ")) ), "bad_service_params");
			check(globals.context.player.have_resources(option("guild_creation_cost")), "not_enough_resources");
		}
		
		
		/// <summary>
		/// The guild joined comes with the arguments as Guild (its stored form), as the directory
		/// gave it.
		/// </summary>
		public virtual void canJoinOpenGuild(object args)
		{
			check( ! (this.isInGuild()), "user_has_guild");
			object guild = Reflect.field(args, "Guild");
			check(( guild != null ), "wrong_guild_id");
			// Only type 0 (Open) may be joined directly.
			check(( Runtime.toInt(Reflect.field(guild, "guild_type")) == 0 ), "wrong_guild_type");
			object members = Reflect.field(guild, "guild_members");
			// Members are counted in the guild object given in the arguments, not in storage.
			check(( ( (members == null) ? 0 : Reflect.fields(members).length ) < Runtime.toInt(option("max_members")) ), "no_place");
		}
		
		
		public virtual void canRequestEntry(object args)
		{
			check( ! (this.isInGuild()), "user_has_guild");
			// Only one entry request may be pending. enter clears it.
			check( ! (S.has_property("guild_local.entry_request")), "already_done");
		}
		
		
		public virtual void canRespondInvite(object args)
		{
			object message = S.getProperty("guild_local.private_messages." + arg(args, "MessageId"), false);
			check(( message != null ), "message_not_found");
			// Only an acceptance needs to be free of a guild and to have a Guild argument.
			// respondInvite fills that argument from the stored invitation.
			if (arg(args, "State") == "Accepted")
			{
				check( ! (this.isInGuild()), "user_has_guild");
				check(( Reflect.field(args, "Guild") != null ), "wrong_guild_id");
			}
			
		}
		
		
		public virtual void canRespondRequestEntry(object args)
		{
			check(this.isInGuild(), "user_has_no_guild");
			check(this.isOfficer(this.me()), "not_allowed");
		}
		
		
		public virtual void canKick(object args)
		{
			check(this.isInGuild(), "user_has_no_guild");
			string kicked = arg(args, "KickedId");
			// The checks run in order, so a self kick reports self_action even for a non-officer.
			// Officers may kick anyone except the head.
			check(( kicked != this.me() ), "self_action");
			check(( this.roleOf(kicked) != "NotInGuild" ), "user_not_found");
			check(( this.isOfficer(this.me()) && ( this.roleOf(kicked) != "Head" ) ), "not_allowed");
		}
		
		
		/// <summary>
		/// The head may not leave a guild that still has other members.
		/// </summary>
		public virtual void canLeaveGuild(object args)
		{
			check(this.isInGuild(), "user_has_no_guild");
			// The head may leave only when alone, with a member count of 1.
			check(( ( this.roleOf(this.me()) != "Head" ) || ( this.membersCount() == 1 ) ), "guild_is_not_empty");
		}
		
		
		/// <summary>
		/// Only the head of a guild with no other member removes it.
		/// </summary>
		public virtual void canRemoveGuild(object args)
		{
			check(this.isInGuild(), "user_has_no_guild");
			check(( this.roleOf(this.me()) == "Head" ), "not_allowed");
			check(( this.membersCount() == 1 ), "guild_is_not_empty");
		}
		
		
		public virtual void canHelp(object args)
		{
			check(this.isInGuild(), "user_has_no_guild");
			object request = S.getProperty("guild.chat.messages." + arg(args, "MessageId") + ".help_request", false);
			check(( request != null ), "message_not_found");
			check(( arg(request, "requester_id") != this.me() ), "self_request");
			check(( Runtime.toInt(Reflect.field(request, "given_amount")) < Runtime.toInt(Reflect.field(request, "requested_amount")) ), "request_completed");
			// A missing helped_users_ids list counts as empty.
			check(( global::System.Array.IndexOf(global::HaxeHelper.Elements(Reflect.field(request, "helped_users_ids")) ?? new object[0], this.me()) < 0 ), "already_helped");
			// Helping costs one unit of the requested resource.
			check(globals.context.player.have_resources(helpCost(request)), "not_enough_resources");
		}
		
		
		private static object helpCost(object request)
		{
			return global::mimevel.core.DataStorage.record(new object[]{"resources", global::mimevel.core.DataStorage.record(new object[]{arg(request, "resource_def_type_id"), 1})});
		}
		
		
		private static object helpItem(string itemId)
		{
			return globals.context.defs.searchProperty(new Array<object>(new object[]{"guilds", "guild_help_request", "request_items", itemId}));
		}
		
		
		/// <summary>
		/// {error:{error_code}, count, real}: the amount asked for the item and the real-currency
		/// price of skipping the cooldown.
		/// </summary>
		public virtual object canRequestHelp(object args)
		{
			string code = "ok";
			object item = helpItem(arg(args, "ItemId"));
			// Never throws. The first failing condition becomes the code, and count and real are
			// filled in even on error.
			if ( ! (this.isInGuild()) ) code = "user_has_no_guild";
			else if (item == null) code = "item_definition_missing";
			else if (Player.amountAt("guild.guild_members." + this.me() + ".help_request_id") > 0) code = "already_done";
			object price = globals.context.defs.searchProperty(new Array<object>(new object[]{"guilds", "guild_help_request", "help_request", "cooldown_skip_price"}));
			return global::mimevel.core.DataStorage.record(new object[]{"error", global::mimevel.core.DataStorage.record(new object[]{"error_code", code}), "count", ( (item == null) ? 0 : Runtime.toInt(Reflect.field(item, "count")) ), "real", ( (price == null) ? 0 : Runtime.toInt(price) )});
		}
		
		
		public virtual void canReleaseHelpCooldown(object args)
		{
			check(this.isInGuild(), "user_has_no_guild");
		}
		
		
		/// <summary>
		/// True while the player's own help request has help not yet taken.
		/// </summary>
		public virtual bool isAbleToRecieveHelp()
		{
			object request = S.getProperty("guild.chat.messages." + Runtime.toString(Player.amountAt("guild.guild_members." + this.me() + ".help_request_id")) + ".help_request", false);
			// For example, given 3 and assigned 1 is true, and recieveHelp would hand over 2.
			return ( request != null ) && ( Runtime.toInt(Reflect.field(request, "given_amount")) > Runtime.toInt(Reflect.field(request, "assigned_amount")) );
		}
		
		
		public virtual void canAssignNewRole(object args)
		{
			check(this.isInGuild(), "user_has_no_guild");
			// Only the head assigns roles. The new role value itself is not checked.
			check(( this.roleOf(this.me()) == "Head" ), "not_allowed");
			check(( this.roleOf(arg(args, "UserId")) != "NotInGuild" ), "user_not_found");
		}
		
		
		public virtual void canInvite(object args)
		{
			check(this.isInGuild(), "user_has_no_guild");
			check(this.isOfficer(this.me()), "not_allowed");
			check(( this.roleOf(arg(args, "InviteeId")) == "NotInGuild" ), "user_has_guild");
			// The guild is full when its stored members reach max_members.
			check(( this.membersCount() < Runtime.toInt(option("max_members")) ), "no_place");
		}
		
		
		public virtual void canRequestFriendship(object args)
		{
			check(( arg(args, "InviteeId") != this.me() ), "self_request");
		}
		
		
		public virtual void hasNonExpiredHelpRequest()
		{
			check(( Player.amountAt("guild.guild_members." + this.me() + ".help_request_id") > 0 ), "request_expired");
		}
		
		
		// Commands: each checks as its query does, then changes the storage.
		
		public virtual void createGuild(object args)
		{
			this.canCreateGuild(args);
			globals.context.player.change_resource_balance(option("guild_creation_cost"), false, null, null, default(Null<bool>));
			// The id is built from the player's uid and the execution time.
			string id = "g" + this.me() + "_" + Runtime.toString(Player.number(globals.context.execution_time));
			object members = global::mimevel.core.DataStorage.record(new object[]{this.me(), member("Head")});
			object emblem = Reflect.field(args, "Emblem");
			// The new guild starts at level 1 with the creator as its only member and Head, an
			// empty chat and announcements, and an item counter of 0. An emblem is built only when
			// one is given.
			S.set_property("guild", global::mimevel.core.DataStorage.record(new object[]{"guild_id", id, "guild_status", 0, "level", 1, "name", arg(args, "Name"), "description", arg(args, "Description") ?? "", "guild_type", guildType(Reflect.field(args, "GuildType")), "minimum_entry_level", intArg(args, "MinimumEntryLevel"), "tokens_count", 0, "helps_count", 0, "creator", this.me(), "emblem", ( (emblem == null) ? null : global::mimevel.core.DataStorage.record(new object[]{"symbol", emblemPart(emblem, "Symbol"), "shield", emblemPart(emblem, "Shield"), "background", emblemPart(emblem, "Background")}) ), "guild_members", members, "chat", global::mimevel.core.DataStorage.record(new object[]{"messages", global::mimevel.core.DataStorage.record(new object[0])}), "guild_house", global::mimevel.core.DataStorage.record(new object[]{"announcements", global::mimevel.core.DataStorage.record(new object[0])}), "last_item_id", 0}));
		}
		
		
		private static object emblemPart(object emblem, string name)
		{
			object part = Reflect.field(emblem, name);
			// A missing part stays null, while a present one keeps only Icon and Color.
			return ( (part == null) ? null : global::mimevel.core.DataStorage.record(new object[]{"icon", arg(part, "Icon"), "color", arg(part, "Color")}) );
		}
		
		
		public virtual void changeGuild(object args)
		{
			// There is no separate guild check: outside a guild roleOf gives NotInGuild, so
			// isOfficer fails.
			check(this.isOfficer(this.me()), "not_allowed");
			S.set_property("guild.description", arg(args, "Description"));
			S.set_property("guild.guild_type", guildType(Reflect.field(args, "GuildType")));
			S.set_property("guild.minimum_entry_level", intArg(args, "MinimumEntryLevel"));
		}
		
		
		public virtual void joinOpenGuild(object args)
		{
			this.canJoinOpenGuild(args);
			this.enter(Reflect.field(args, "Guild"));
		}
		
		
		/// <summary>
		/// The player becomes a member of the guild given in its stored form.
		/// </summary>
		public virtual void enter(object guild)
		{
			object copy = global::CopyObject.copyObject<object>(guild);
			// The directory's counts are worked out from the members, not kept in the guild.
			Reflect.deleteField(copy, "members_count");
			Reflect.deleteField(copy, "members");
			// Ensures there is a members map before the player is added.
			if (Reflect.field(copy, "guild_members") == null) Reflect.setField(copy, "guild_members", global::mimevel.core.DataStorage.record(new object[0]));
			Reflect.setField(Reflect.field(copy, "guild_members"), this.me(), member("GuildMember"));
			S.set_property("guild", copy);
			// Posted after the guild is stored, so the id comes from the joined guild's
			// last_item_id.
			this.postMessage("EntryEventMessage", new object[]{"entered_id", this.me()});
			// Clears any pending entry request once the player is in.
			S.set_property("guild_local.entry_request", null);
		}
		
		
		public virtual void leaveGuild(object args)
		{
			this.canLeaveGuild(args);
			// Drops the whole local guild record.
			S.set_property("guild", null);
		}
		
		
		public virtual void removeGuild(object args)
		{
			this.canRemoveGuild(args);
			S.set_property("guild", null);
		}
		
		
		public virtual void kick(object args)
		{
			// canKick runs before the member entry is removed, because roleOf needs the entry
			// still present.
			this.canKick(args);
			string kicked = arg(args, "KickedId");
			S.set_property("guild.guild_members." + kicked, null);
			this.postMessage("KickedEventMessage", new object[]{"kicked_id", kicked, "seized_by_id", this.me()});
		}
		
		
		public virtual void assignNewRole(object args)
		{
			this.canAssignNewRole(args);
			string userId = arg(args, "UserId");
			// The old role is read before the overwrite so the event message can carry it.
			string old = this.roleOf(userId);
			S.set_property("guild.guild_members." + userId + ".guild_role", arg(args, "GuildRole"));
			this.postMessage("RoleChangingEventMessage", new object[]{"guild_member_id", userId, "seized_by_id", this.me(), "old_role", old, "new_role", arg(args, "GuildRole")});
		}
		
		
		public virtual void becomeHead(object args)
		{
			// Any member may make themselves Head: only membership is checked.
			check(this.isInGuild(), "user_has_no_guild");
			S.set_property("guild.guild_members." + this.me() + ".guild_role", "Head");
		}
		
		
		public virtual void announcementAdd(object args)
		{
			check(this.isOfficer(this.me()), "not_allowed");
			int id = this.nextId(true);
			// The id comes from the shared counter. The field name "autor" is what
			// announcementDelete reads.
			S.set_property("guild.guild_house.announcements." + id, global::mimevel.core.DataStorage.record(new object[]{"id", id, "autor", this.me(), "text", arg(args, "Text"), "time", globals.context.execution_time}));
		}
		
		
		/// <summary>
		/// The head deletes any announcement, an elder only their own.
		/// </summary>
		public virtual void announcementDelete(object args)
		{
			string path = "guild.guild_house.announcements." + arg(args, "AnnouncementId");
			object announcement = S.getProperty(path, false);
			check(( announcement != null ), "message_not_found");
			// The head may delete any announcement. An elder may delete only an announcement whose
			// autor is their own id.
			check(( ( this.roleOf(this.me()) == "Head" ) || ( this.isOfficer(this.me()) && ( arg(announcement, "autor") == this.me() ) ) ), "not_allowed");
			S.set_property(path, null);
		}
		
		
		public virtual void sendMessage(object args)
		{
			check(this.isInGuild(), "user_has_no_guild");
			// Sending is refused while an entry for the player's own id exists under
			// guild_local.black_list.muted.
			check( ! (S.has_property("guild_local.black_list.muted." + this.me())), "not_allowed");
			this.postMessage("TextMessage", new object[]{"sender", this.me(), "text", arg(args, "Text")});
		}
		
		
		/// <summary>
		/// Opens a help request for the item: a HelpRequestMessage in the chat, its id kept on the
		/// player's member entry.
		/// </summary>
		public virtual void sendHelpRequest(object args)
		{
			object answer = this.canRequestHelp(args);
			string code = arg(Reflect.field(answer, "error"), "error_code");
			// "ok" passes. Any other code is thrown as is.
			check(( code == "ok" ), code);
			object item = helpItem(arg(args, "ItemId"));
			// The amounts start at 0, and requested_amount is the item's count.
			int id = this.postMessage("HelpRequestMessage", new object[]{"help_request", global::mimevel.core.DataStorage.record(new object[]{"requester_id", this.me(), "resource_def_type_id", arg(item, "resource_type"), "given_amount", 0, "requested_amount", Reflect.field(item, "count"), "assigned_amount", 0, "helped_users_ids", new Array<object>()})});
			// canRequestHelp, isAbleToRecieveHelp and fillSelfEnergyHelpRequest find the request
			// through this id.
			S.set_property("guild.guild_members." + this.me() + ".help_request_id", id);
		}
		
		
		/// <summary>
		/// A guildmate gives one of the requested resource: it leaves the helper's storage and is
		/// counted on the request and on the helper.
		/// </summary>
		public virtual void respondHelp(object args)
		{
			this.canHelp(args);
			string path = "guild.chat.messages." + arg(args, "MessageId") + ".help_request";
			object request = S.getProperty(path, true);
			// The helper pays one unit before the request is updated.
			globals.context.player.change_resource_balance(helpCost(request), false, null, null, default(Null<bool>));
			Reflect.setField(request, "given_amount", Runtime.toInt(Reflect.field(request, "given_amount")) + 1);
			Array<object> helped = ( Reflect.field(request, "helped_users_ids") as Array<object> ) ?? new Array<object>();
			helped.push(this.me());
			Reflect.setField(request, "helped_users_ids", helped);
			// The whole message is written back with the updated help_request.
			S.set_property("guild.chat.messages." + arg(args, "MessageId"), setField(S.getProperty("guild.chat.messages." + arg(args, "MessageId"), true), "help_request", request));
			// Counters rise both on the helper's member entry and on the guild.
			Player.addAt("guild.guild_members." + this.me() + ".helps_count", 1.0, false);
			Player.addAt("guild.helps_count", 1.0, false);
		}
		
		
		private static object setField(object o, string name, object @value)
		{
			Reflect.setField(o, name, @value);
			return o;
		}
		
		
		/// <summary>
		/// The requester takes the help given so far into their storage.
		/// </summary>
		public virtual void recieveHelp(object args)
		{
			check(this.isAbleToRecieveHelp(), "not_allowed");
			string id = Runtime.toString(Player.amountAt("guild.guild_members." + this.me() + ".help_request_id"));
			object message = S.getProperty("guild.chat.messages." + id, true);
			object request = Reflect.field(message, "help_request");
			int given = Runtime.toInt(Reflect.field(request, "given_amount"));
			// Pays only the difference. For example, given 5 and assigned 2 pay 3; assigned then
			// becomes 5, so a repeat fails until more help arrives.
			globals.context.player.change_resource_balance(global::mimevel.core.DataStorage.record(new object[]{"resources", global::mimevel.core.DataStorage.record(new object[]{arg(request, "resource_def_type_id"), given - Runtime.toInt(Reflect.field(request, "assigned_amount"))})}), true, null, null, default(Null<bool>));
			Reflect.setField(request, "assigned_amount", given);
			S.set_property("guild.chat.messages." + id, message);
		}
		
		
		public virtual void updateMute(object args)
		{
			string path = "guild_local.black_list.muted." + arg(args, "UserId");
			// A mute stores its time, and an unmute removes the entry.
			S.set_property(path, ( Runtime.toBool(Reflect.field(args, "IsMuted")) ? global::mimevel.core.DataStorage.record(new object[]{"muting_time", globals.context.execution_time}) : null ));
		}
		
		
		public virtual void updatePreferences(object args)
		{
			object preferences = Reflect.field(args, "Preferences");
			// Stores false when Preferences is missing.
			S.set_property("guild_local.preferences.reject_invites", ( preferences != null ) && Runtime.toBool(Reflect.field(preferences, "RejectInvites")));
		}
		
		
		/// <summary>
		/// An invitation that reached the player: an InvitationRequestMessage in the private
		/// messages, with the inviting guild in its stored form kept beside it for the answer.
		/// </summary>
		public virtual void receiveInvitation(object args)
		{
			// The private id is negative (for example -3), while the invitation guild is kept
			// under the positive key 3.
			int id = this.nextId(false);
			object guild = Reflect.field(args, "Guild");
			object message = global::mimevel.core.DataStorage.record(new object[]{"$metaType", "InvitationRequestMessage", "id", id, "lifetime", lifetime(), "invitation_request", global::mimevel.core.DataStorage.record(new object[]{"inviting_guild_id", arg(guild, "guild_id"), "invitor_id", arg(args, "InvitorId"), "invitee_id", this.me(), "state", "Pending"})});
			S.set_property("guild_local.private_messages." + id, message);
			S.set_property("guild_local.invitations." + (-id), guild);
		}
		
		
		public virtual void respondInvite(object args)
		{
			string id = arg(args, "MessageId");
			// Strips the minus sign from the message id to find the stored guild under its
			// positive key.
			object guild = S.getProperty("guild_local.invitations." + id.TrimStart('-'), true);
			// A Guild given in the arguments takes precedence over the stored one.
			if (Reflect.field(args, "Guild") == null && guild != null) Reflect.setField(args, "Guild", guild);
			this.canRespondInvite(args);
			// The state is written and the stored invitation removed before entering, for declines
			// as well.
			S.set_property("guild_local.private_messages." + id + ".invitation_request.state", arg(args, "State"));
			S.set_property("guild_local.invitations." + id.TrimStart('-'), null);
			if (arg(args, "State") == "Accepted")
			{
				this.enter(Reflect.field(args, "Guild"));
			}
			
		}
		
		
		public virtual void requestEntry(object args)
		{
			this.canRequestEntry(args);
			// Only records the request. Membership changes when an officer answers.
			S.set_property("guild_local.entry_request", global::mimevel.core.DataStorage.record(new object[]{"requester_id", this.me(), "entry_guild_id", arg(args, "EntryGuildId"), "state", "Pending"}));
		}
		
		
		/// <summary>
		/// The officer's answer: an accepted requester becomes a member.
		/// </summary>
		public virtual void respondRequestEntry(object args)
		{
			this.canRespondRequestEntry(args);
			string id = arg(args, "MessageId");
			// The chat message state is updated only when a MessageId is given.
			if (id != null) S.set_property("guild.chat.messages." + id + ".entry_request.state", arg(args, "State"));
			// An accepted requester is not added when the guild is full, and no error is raised.
			if (arg(args, "State") == "Accepted" && this.membersCount() < Runtime.toInt(option("max_members")))
			{
				S.set_property("guild.guild_members." + arg(args, "IncomerId"), member("GuildMember"));
			}
			
		}
		
		
		/// <summary>
		/// The invitation goes to the invitee's side as the server command guild_receive_invitation.
		/// </summary>
		public virtual void invite(object args)
		{
			this.canInvite(args);
			// The invitee side's receiveInvitation reads InvitorId and Guild from these arguments.
			globals.context.env.createServerCommand("guild_receive_invitation", this.currentGuildId(), global::mimevel.core.DataStorage.record(new object[]{"InvitorId", this.me(), "InviteeId", arg(args, "InviteeId"), "Guild", S.getProperty("guild", true)}));
		}
		
		
		public virtual void sendPrivateMessage(object args)
		{
			// Forwarded without any check, under the current guild id (null outside a guild).
			globals.context.env.createServerCommand("guild_send_private_message", this.currentGuildId(), global::CopyObject.copyObject<object>(args));
		}
		
		
		public virtual void requestFriendship(object args)
		{
			this.canRequestFriendship(args);
			globals.context.env.createServerCommand("guild_request_friendship", this.currentGuildId(), global::CopyObject.copyObject<object>(args));
		}
		
		
		public virtual void respondRequestFriendship(object args)
		{
			string path = "guild_local.private_messages." + arg(args, "MessageId") + ".friendship_request";
			// Only a private message that has a friendship_request can be answered.
			check(S.has_property(path), "message_not_found");
			S.set_property(path + ".state", arg(args, "State"));
		}
		
		
		public virtual void releaseHelpCooldown(object args)
		{
			this.canReleaseHelpCooldown(args);
			// Removes the stored help cooldown.
			S.set_property("guild_local.help_cooldown", null);
		}
		
		
		/// <summary>
		/// Energy gained while the player's own energy request is open fills it.
		/// </summary>
		public virtual void fillSelfEnergyHelpRequest(object args)
		{
			// For example, 4 Energy on a request with given_amount 1 makes it 5.
			string path = "guild.chat.messages." + Runtime.toString(Player.amountAt("guild.guild_members." + this.me() + ".help_request_id")) + ".help_request.given_amount";
			check(S.has_property(path), "request_expired");
			Player.addAt(path, intArg(args, "Energy"), false);
		}
		
		
		public virtual void setFriends(object args)
		{
			S.set_property("guild_local.friendship.friends", global::CopyObject.copyObject<object>(Reflect.field(args, "FriendsIds")));
		}
		
		
		public virtual void wipeHelps(object args)
		{
			check(this.isInGuild(), "user_has_no_guild");
			// Clears the id so canRequestHelp allows a new request. The chat message itself stays.
			S.set_property("guild.guild_members." + this.me() + ".help_request_id", null);
		}
		
		
		/// <summary>
		/// A guild service result describes the guild joined: its stored form with guild_id.
		/// </summary>
		public virtual void receiveCreateGuild(object result, object client_params, double time)
		{
			this.join(result);
		}
		
		
		public virtual void receiveJoinOpenGuild(object result, object client_params, double time)
		{
			this.join(result);
		}
		
		
		/// <summary>
		/// An accepted invite comes back with the guild joined; a declined one has no guild_id.
		/// </summary>
		public virtual void receiveRespondInvite(object result, object client_params, double time)
		{
			// Only a result that has guild_id is joined.
			if (Reflect.hasField(result, "guild_id"))
			{
				this.join(result);
			}
			
		}
		
		
		/// <summary>
		/// Leaves storage unchanged.
		/// </summary>
		public virtual void receiveRespondRequestEntry(object result, object client_params, double time)
		{
		}
		
		
		/// <summary>
		/// Leaves storage unchanged.
		/// </summary>
		public virtual void receiveKick(object result, object client_params, double time)
		{
		}
		
		
		public virtual void receiveLeaveGuild(object result, object client_params, double time)
		{
			// Drops the whole local guild record.
			S.set_property("guild", null);
		}
		
		
		public virtual void receiveRemoveGuild(object result, object client_params, double time)
		{
			// Drops the whole local guild record.
			S.set_property("guild", null);
		}
		
		
		public virtual void join(object result)
		{
			// Throws guild_not_found when the result has no guild_id. Otherwise the stored guild
			// is replaced by the result's copy.
			if (( ( result == null ) || ! (Reflect.hasField(result, "guild_id")) ))
			{
				throw HaxeException.wrap(new Error("No guild in the service result", "guild_not_found"));
			}
			
			S.set_property("guild", global::CopyObject.copyObject<object>(result));
		}
	}
}
