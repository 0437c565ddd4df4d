/*
 * Builds and reshapes "reason" records, which are dynamic objects describing why a balance or
 * inventory changed. Each record carries up to three strings (st1, st2, st3), a name, an
 * open-ended data object, the player's level and a format number. Almost every factory reads
 * "player.level" from the global storage (0 if absent), sometimes looks up item definitions under
 * "map_items", fills fixed strings into the slots, and returns the record in a one-element array.
 * Array helpers copy and adjust whole lists by format, and getParam with parseType turns a
 * resource type and a signed amount into an action string when st1 is empty.
 */
using System;
using System.Runtime.CompilerServices;
using mimevel.modules._Reason;

namespace mimevel.modules._Reason {
	/// <summary>
	/// Holds only static members: string keys, the record constructors, field accessors that take
	/// the record as their first argument, and the factories. Records are plain dynamic objects and
	/// not instances of this class, so all state lives in the objects the methods return.
	/// </summary>
	public sealed class Reason_Impl_ {
		/// <summary>
		/// None of these fields is readonly, so any code can reassign them. The factories below
		/// write their own string literals rather than reading these fields, so reassigning a field
		/// here changes only callers that read it, not the records the factories build.
		/// </summary>
		public static string BUY_OBJECT = "buy";
		public static string COMPLETE_BUILD = "complete_build";
		public static string UPGRADE = "upgrade";
		public static string COMPLETE_UPGRADE = "complete_upgrade";
		public static string FEED = "feed";
		public static string PICK_UP_CROP = "pick_crop";
		public static string PLANT = "plant";
		public static string SELL = "sell";
		public static string HELP = "help";
		public static string SELL_ESSENCES = "sell_essences";
		public static string RERANDOM_REWARD = "rerandom_reward";
		public static string COLLECT_DRAGON_QUEST_REWARD = "collect_dragon_quest_reward";
		public static string COLLECT_ESSENCES = "collect_essences";
		public static string START_EVOLUTION = "start_evolution";
		public static string GIFT = "gift";
		public static string COLLECT_QUEST_REWARD = "collect_quest_reward";
		public static string COLLECT_ACHIEVEMENT_REWARD = "collect_achievement_reward";
		public static string RESET_PERKS = "reset_perks";
		public static string BUY_QUEST_STATE = "buy_quest_state";
		public static string BUY_ENERGY = "buy_energy";
		public static string BUY_OBSTACLE_DRAGON = "buy_obstacle_dragon";
		public static string CLEAN_OBSTACLE = "clean_obstacle";
		public static string BUILDINGS = "buildings";
		public static string COMPLETE_CLEAN_OBSTACLE = "complete_clean_obstacle";
		public static string COMPLETE_CLEAN_DRAGON_OBSTACLE = "complete_clean_dragon_obstacle";
		public static string COLLECT_CASH = "collect_cash";
		public static string BUY_NEXT_STATE = "buy_next_state";
		public static string RECEIVE_DAILY_REWARD = "receive_daily_reward";
		/// <summary>
		/// The field name and its value differ: LEAGUE_COMPLETE holds "receive_league_reward",
		/// while CreateLeagueComplete itself writes "league" into st2.
		/// </summary>
		public static string LEAGUE_COMPLETE = "receive_league_reward";
		public static string DLF_BUY_SUPER_SKILL = "dlf_buy_super_skill";
		public static string DLF_BUY_ENERGY_RECOVER = "dlf_buy_energy_recover";
		public static string DLF_UNLOCK_DRAGON_SLOT = "dlf_unlock_dragon_slot";
		public static string DLF_UPGRADE_SPELL = "dlf_upgrade_spell";
		public static string FIRST_TIME_GAMECENTER_REWARD = "first_time_gamecenter_reward";
		public static string PAYMENT = "payment";
		public static string SHARING = "sharing";
		public static string STATE = "state";
		public static string HATCH = "hatch";
		public static string DLF_SKILL_LEARNING_SPEED_UP = "dlf_skill_learning_speed_up";
		public static string DLF_TOURNAMENT_REWARD = "dlf_tournament_reward";
		public static string BUY_ESSENCES = "buy_essences";
		/// <summary>
		/// Ends in an underscore, so it works as a prefix that a caller completes with a resource
		/// name rather than as a whole key.
		/// </summary>
		public static string BUY_RESOURCE = "buy_resource_";
		public static string AD_REWARD = "ad_reward";
		public static string OFFER_REWARD = "offer_reward";
		public static string CRAFT_AMULET = "craft_amulet";
		public static string REMOVE_AMULET = "remove_amulet";
		public static string INSERT_AMULET = "insert_amulet";
		public static string SELL_AMULET = "sell_amulet";
		public static string DESTROY_AMULET = "destroy_amulet";
		public static string AUTOSELL_AMULET = "autosell_amulet";
		public static string AUGMENT_ARMOR = "augment_armor";
		public static string CRAFT_ARMOR = "craft_armor";
		public static string REWARD_ARMOR = "reward_armor";
		public static string SELL_ARMOR = "sell_armor";
		public static string WEAR_ARMOR = "wear_armor";
		public static string UNWEAR_ARMOR = "unwear_armor";
		/// <summary>
		/// Holds "receive_by_cheat", the same literal that createCheat puts into the name slot.
		/// </summary>
		public static string CHEAT = "receive_by_cheat";
		public static string INVITE_GIFT = "invite_gift";
		public static string SPRAY_MAP_DRAGON = "spray_map_dragon";
		public static string USE_DEFFERED_DRAGON = "use_deffered_dragon";
		public static string PLACE_DRAGON = "place_dragon";
		public static string GET_GIFTED_DRAGON = "get_gifted_dragon";
		public static string BREED_NEW_DRAGON = "breed_new_dragon";
		public static string FIRST_BATTLE_TOURNAMENT = "first_battle_tournament";
		public static string FIRST_BATTLE_LEAGUE = "first_battle_league";
		public static string TOURNAMENT_WIN = "tournament_win";
		public static string LEAGUE_WIN = "league_win";
		public static string GIFT_FREE = "gift_free";
		public static string GIFT_PAID = "gift_paid";
		/// <summary>
		/// FREE and PAID are suffixes; CreateForSentGift appends the same "_free" or "_paid"
		/// literals to the gift type, e.g. "gold" plus "_paid" gives "gold_paid".
		/// </summary>
		public static string FREE = "_free";
		public static string PAID = "_paid";
		public static string SEND_GIFT = "send_gift";
		public static string GIFT_REQUEST = "gift_request";
		public static string BUY_GIFT_ESS = "buy_gift_ess";
		public static string LEAGUE = "league";
		public static string AD_WATCH = "ad_watch";
		public static string USER_ID = "user_id";
		public static string ITEM_ID = "item_id";
		public static string LEVEL = "lvl";
		public static string TYPE_ID = "type_id";
		public static string CROP_TYPE_ID = "crop_type_id";
		public static string FARM_TYPE_ID = "farm_type_id";
		public static string EXTRA = "extra";
		public static string QUEST_ID = "quest_id";
		public static string CONDITION_ID = "condition_id";
		public static string SKILL_ID = "skill_id";
		public static string SUPER_SKILL_ID = "super_skill_id";
		public static string DRAGON_ID = "dragon_id";
		public static string FOR_REAL = "for_real";
		public static string REAL_BALANCE = "real_balance";
		public static string GAME_BALANCE = "game_balance";
		public static string OBJECT_ID = "object_id";
		public static string ARMOR_TYPE_ID = "armor_type";
		public static string TOURNAMENT_REWARD_TYPE = "reward_type";
		public static string TOURNAMENT_REWARD_NAME = "reward_name";
		public static string TOURNAMENT_REWARD_CONTENT = "reward_content";
		public static string COST = "cost";
		public static string CONTENTS_COST = "contents_cost";
		public static string HAS_IAP_PACK = "has_iap_pack";
		public static string LEAGUE_COUNT = "league_count";
		public static string EVOLVE_STAGE = "evolve_stage";
		public static string FRIEND_GIFT = "friend_gift";
		public static string FRIEND_HABITAT = "friend_habitat";
		/// <summary>
		/// Holds the same literal that CreateRerandomReward writes as the record name.
		/// </summary>
		public static string RERANDOM_REWARD_PARAM = "flying_island_random_reward";
		/// <summary>
		/// Prefix joined to a dragon's evolution counter in createStartEvolution, e.g. counter 2
		/// gives "evolve_stage_2".
		/// </summary>
		public static string EVOLUTION_STAGE_PREFIX = "evolve_stage_";
		/// <summary>
		/// Matches the "flying_island" case in createBuyNextStateExtendedFormat, where
		/// SpeedUpType.getType returns that string.
		/// </summary>
		public static string DRAGON_QUEST = "flying_island";
		/// <summary>
		/// Matches the name that CreateReceiveDailyReward writes.
		/// </summary>
		public static string RECEIVE_DAILY_REWARD_PARAM = "daily_reward";
		public static string ONE_SHOT = "one_shot";
		public static string STRIKE_COUNT = "strike_count";
		public static string GUILD_CREATE = "guild_create";
		public static string GUILD_GIFT = "guild_gift";
		public static string GUILD_REQUEST = "guild_request";
		
		
		/// <summary>
		/// General constructor: unlike the factories, the caller supplies both the level and the
		/// format rather than having the level read from storage and the format fixed at 1.
		/// </summary>
		public static object _new(int format, string name, string st1, string st2, string st3, int level) {
			object @this = null;
			// A fresh, empty data object is made for each record so that extra keys added later
			// through addData or setField stay on this record.
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			@this = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{st1, st2, st3, data, name}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (format) )});
			return @this;
		}
		
		
		/// <summary>
		/// Same record as _new, but the level comes from storage and the format is always 1; most
		/// factories below inline exactly this construction rather than calling it.
		/// </summary>
		public static object createExtendeFormatReason(string eventName, string st1, string st2, string st3) {
			object @this = null;
			// When "player.level" is missing the level is 0; when present, the stored value is
			// converted with toInt. Every factory in the class repeats this read, so each record
			// captures the level at the moment it is built, not when it is later sent or read.
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// The trailing 1 is the format; getSt3, createForRealBalance and createEssenceReason
			// treat format 1 differently from format 0.
			@this = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{st1, st2, st3, data, eventName}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return @this;
		}
		
		
		/// <summary>
		/// Looks up the record's data object and sets _id on it through Reflect.setField, so adding
		/// a key that already exists replaces its value. The record must have a data field, which
		/// every constructor here supplies.
		/// </summary>
		public static void addData(object this1, string _id, object _param) {
			global::haxe.root.Reflect.setField(global::haxe.lang.Runtime.getField(this1, "data", 1113806378, true), _id, _param);
		}
		
		
		/// <summary>
		/// Returns the data object itself, so changes made through the returned value show up on
		/// the record.
		/// </summary>
		public static object get_data(object this1) {
			return global::haxe.lang.Runtime.getField(this1, "data", 1113806378, true);
		}
		
		
		/// <summary>
		/// The three st getters and get_name read the stored slot and convert it to a string;
		/// factories leave many slots as null.
		/// </summary>
		public static string get_st1(object this1) {
			return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this1, "st1", 5744752, true));
		}
		
		
		public static string get_st2(object this1) {
			return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this1, "st2", 5744753, true));
		}
		
		
		public static string get_st3(object this1) {
			return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this1, "st3", 5744754, true));
		}
		
		
		public static string get_name(object this1) {
			return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this1, "name", 1224700491, true));
		}
		
		
		/// <summary>
		/// Level is stored as a double and truncated back to int here; a stored 12.0 comes back as
		/// 12.
		/// </summary>
		public static int get_level(object this1) {
			return ((int) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(this1, "level", 1919096196, true))) );
		}
		
		
		/// <summary>
		/// essenceType is not part of the constructors; only setEssenceType, createEssenceReason
		/// and a few gift and essence factories add it.
		/// </summary>
		public static string get_essenceType(object this1) {
			return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this1, "essenceType", 1601556714, true));
		}
		
		
		/// <summary>
		/// Adds or overwrites a top-level essenceType field on the record itself, not inside data,
		/// which is where the format-1 branch of createEssenceReason also puts it.
		/// </summary>
		public static void setEssenceType(object this1, string essenceType) {
			global::haxe.lang.Runtime.setField(this1, "essenceType", 1601556714, essenceType);
		}
		
		
		/// <summary>
		/// Returns the format stored at construction: 1 for all factories in this class, and
		/// whatever _new was given otherwise.
		/// </summary>
		public static int getFormat(object this1) {
			return ((int) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(this1, "format", 2106494775, true))) );
		}
		
		
		/// <summary>
		/// Chooses the third string by format: a format-0 record ignores its own st3 and returns
		/// the resource argument, while any other format returns the stored st3 even if it is null.
		/// </summary>
		public static string getSt3(object this1, string resource) {
			// Only an exact 0 takes the resource path; a format of 1 or any other value falls
			// through to the stored slot.
			if ((((int) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(this1, "format", 2106494775, true))) ) == 0)) {
				return resource;
			}
			return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this1, "st3", 5744754, true));
		}
		
		
		/// <summary>
		/// Returns a new array with one entry per input reason in the same order; a null input
		/// returns null instead of an empty array, and an empty input returns an empty array.
		/// </summary>
		public static global::haxe.root.Array<object> createForRealBalance(global::haxe.root.Array<object> reasons) {
			if ((reasons == null)) {
				return null;
			}
			// Results go into a fresh array, so the caller's array is not reordered or resized.
			global::haxe.root.Array<object> result = new global::haxe.root.Array<object>(new object[]{});
			{
				// The count is taken once before the loop, so the loop always covers exactly the
				// input's starting length.
				int index = 0; int count = reasons.length;
				while ((index < count)) {
					int i = index++;
					object reason = reasons[i];
					// Format 0 needs the for_real flag in its data; every other format is passed
					// through unchanged.
					bool isOldFormat = (((int) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(reason, "format", 2106494775, true))) ) == 0);
					if (isOldFormat) {
						// The flag is written into the data of the object returned by
						// CopyObject.copyObject, not into the reason read from the input array.
						object forRealReason = global::mimevel.modules._Reason.CopyObject.copyObject<object>(reason);
						// Sets data.for_real to true on the copy; the key matches the FOR_REAL
						// constant.
						global::haxe.lang.Runtime.setField(global::haxe.lang.Runtime.getField(forRealReason, "data", 1113806378, true), "for_real", 1699708820, true);
						global::haxe.lang.Runtime.callField(result, "push", 1161043000, new global::haxe.root.Array<object>(new object[]{forRealReason}));
					}
					else {
						// Non-zero formats are pushed as the same object reference, with no copy.
						global::haxe.lang.Runtime.callField(result, "push", 1161043000, new global::haxe.root.Array<object>(new object[]{reason}));
					}
				}
			}
			return result;
		}
		
		
		/// <summary>
		/// Attaches essenceType to each reason in a list, in a place chosen by format. Null input
		/// returns null; the output keeps input order and length.
		/// </summary>
		public static global::haxe.root.Array<object> createEssenceReason(global::haxe.root.Array<object> reasons, string essenceType) {
			if ((reasons == null)) {
				return null;
			}
			global::haxe.root.Array<object> result = new global::haxe.root.Array<object>(new object[]{});
			{
				int index = 0; int count = reasons.length;
				while ((index < count)) {
					int i = index++;
					object reason = reasons[i];
					// res starts as the original reason, so a format matched by neither case is
					// pushed unchanged and uncopied.
					object res = reason;
					int format = ((int) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(reason, "format", 2106494775, true))) );
					switch (format) {
						// Format 0 keeps the essence inside data under "extra", the same key that
						// createError and createServerLogicAugmentArmor use for other values.
						case 0:
						{
							// The write goes to the copy's data, not to the data read from the
							// input reason.
							res = global::mimevel.modules._Reason.CopyObject.copyObject<object>(reason);
							object dataObj = global::haxe.lang.Runtime.getField(res, "data", 1113806378, true);
							// Overwrites any value already under data.extra in the copy.
							global::haxe.lang.Runtime.setField(dataObj, "extra", 1998756496, essenceType);
							break;
						}
						
						
						// Format 1 stores the essence as a top-level field, the place that
						// get_essenceType and getParam read.
						case 1:
						{
							res = global::mimevel.modules._Reason.CopyObject.copyObject<object>(reason);
							// Equivalent to calling setEssenceType on the copy.
							global::haxe.lang.Runtime.setField(res, "essenceType", 1601556714, essenceType);
							break;
						}
						
						
						// Any other format: res is still the input reason, so it is pushed as is.
						default:
						{
							break;
						}
						
					}
					// Exactly one entry is pushed for every input reason, whatever its format.
					global::haxe.lang.Runtime.callField(result, "push", 1161043000, new global::haxe.root.Array<object>(new object[]{res}));
				}
			}
			return result;
		}
		
		
		/// <summary>
		/// Looks up the item's "category" in the definitions (map_items, typeId, category) and
		/// records a purchase with st2 "buy_object", that category in st3 and the type id as the
		/// name.
		/// </summary>
		public static global::haxe.root.Array<object> CreateBuy(string _typeId) {
			object reason = null;
			// A missing definition entry gives whatever toString makes of the lookup result, and
			// that value goes straight into st3.
			string type = global::haxe.lang.Runtime.toString(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", _typeId, "category"})));
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// st1 stays null, so getParam will fall back to parseType for reasons built here.
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "buy_object", type, data, _typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Records a hatch. If the location's definition has map_item_type "nursery", st2 is the
		/// location's own type id; otherwise st2 is "hatch_dragon". The dragon type becomes the
		/// name.
		/// </summary>
		public static global::haxe.root.Array<object> CreateHatch(string _dragonType, string locationTypeId) {
			object reason = null;
			// Reads map_items, locationTypeId, map_item_type and passes it through
			// CopyObject.copyObject before converting it to a string.
			string type = global::haxe.lang.Runtime.toString(global::mimevel.modules._Reason.CopyObject.copyObject<object>(global::haxe.lang.Runtime.toString(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", locationTypeId, "map_item_type"})))));
			// Example: a location whose map_item_type is "nursery" gives st2 equal to
			// locationTypeId; a location with any other type gives "hatch_dragon".
			string _type = (global::haxe.lang.Runtime.valEq(type, "nursery")) ? (locationTypeId) : "hatch_dragon";
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, _type, null, data, _dragonType}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Finished construction: st2 "bild_building" and the type id as the name, with st1 and st3
		/// left null.
		/// </summary>
		public static global::haxe.root.Array<object> CreateCompleteBuild(string _typeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "bild_building", null, data, _typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Upgrade record built only from definitions: st3 is the item's "category" and the name is
		/// its "upgrade_type", both read under map_items for typeId. The typeId itself is not
		/// stored in the record.
		/// </summary>
		public static global::haxe.root.Array<object> createUpgrade(string typeId) {
			string _category = global::haxe.lang.Runtime.toString(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", typeId, "category"})));
			object upgrade = null;
			string _upgrade_type = global::haxe.lang.Runtime.toString(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", typeId, "upgrade_type"})));
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// st2 is the fixed "upgrade"; if either definition lookup is missing, whatever
			// toString returns for it goes into the slot.
			upgrade = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "upgrade", _category, data, _upgrade_type}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{upgrade});
		}
		
		
		/// <summary>
		/// Builds exactly the same fields as CreateCompleteBuild: st2 "bild_building" and the type
		/// id as the name, so the two reasons cannot be told apart by their contents.
		/// </summary>
		public static global::haxe.root.Array<object> CreateCompleteUpgrade(string _typeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "bild_building", null, data, _typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Records planting with st2 "grow_food" and a name that joins crop and farm ids with an
		/// underscore.
		/// </summary>
		public static global::haxe.root.Array<object> CreatePlant(string _cropTypeId, string _farmTypeId) {
			object reason = null;
			// Example: crop "corn" on farm "farm_1" gives the name "corn_farm_1".
			string cropTypeId = global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(_cropTypeId, "_"), _farmTypeId);
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "grow_food", null, data, cropTypeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Harvest record: st2 "gether_food" and the crop type id alone as the name.
		/// </summary>
		public static global::haxe.root.Array<object> CreatePickCrop(string _cropTypeId, string _farmTypeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "gether_food", null, data, _cropTypeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Feeding record with st2 "feed_dragon" and the given type id as the name.
		/// </summary>
		public static global::haxe.root.Array<object> CreateFeed(string _typeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "feed_dragon", null, data, _typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Sale record whose st2 depends on the item's definition category: "eggs" gives
		/// "sell_dragon", any other category or a missing one gives "sell_object". The type id is
		/// the name.
		/// </summary>
		public static global::haxe.root.Array<object> CreateSell(string _typeId) {
			// The lookup is map_items, typeId, category, compared by value with "eggs".
			bool isDragon = global::haxe.lang.Runtime.valEq(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", _typeId, "category"})), "eggs");
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object reason = null;
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			{
				string sellType = ((isDragon) ? ("sell_dragon") : ("sell_object"));
				reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, sellType, null, data, _typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			}
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Every slot except name is null and the name is always "friend_habitat"; the _typeId
		/// argument is not stored.
		/// </summary>
		public static global::haxe.root.Array<object> CreateHelp(string _typeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "friend_habitat"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Name is "essence_" joined to the essence type, e.g. "fire" becomes "essence_fire"; st2
		/// is "sell_essences".
		/// </summary>
		public static global::haxe.root.Array<object> createSellEssences(string typeId, string essenceType) {
			object reason = null;
			string _essenceType = global::haxe.lang.Runtime.concat("essence_", essenceType);
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "sell_essences", null, data, _essenceType}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Fixed record named "flying_island_random_reward" with all three strings null; nothing
		/// from the argument is stored.
		/// </summary>
		public static global::haxe.root.Array<object> CreateRerandomReward(string _typeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "flying_island_random_reward"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// One of the few factories that sets st1, here to "get_dragon", so getParam returns that
		/// instead of calling parseType. st2 is "collect_dragon_quest_reward".
		/// </summary>
		public static global::haxe.root.Array<object> CreateCollectDragonQuestReward(string _typeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"get_dragon", "collect_dragon_quest_reward", null, data, _typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			// The type id is written twice: once as the name and once as data.type_id.
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, _typeId);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Essence collection is recorded with st2 "spray_dragon" and the dragon type id as the
		/// name.
		/// </summary>
		public static global::haxe.root.Array<object> createCollectEssences(string _dragonTypeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "spray_dragon", null, data, _dragonTypeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Fixed record named "friend_gift" with null strings; takes no arguments.
		/// </summary>
		public static global::haxe.root.Array<object> CreateGift() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "friend_gift"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// The guild help factories share one layout: st1 is the resource action, st2 "guild" and
		/// the name tells apart requests ("guild_request") from gifts ("guild_gift"). This one
		/// records energy received.
		/// </summary>
		public static global::haxe.root.Array<object> GuildHelp_ReceiveEnergy() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"receive_energy", "guild", null, data, "guild_request"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Gold received through a guild request; same layout as the energy variant.
		/// </summary>
		public static global::haxe.root.Array<object> GuildHelp_ReceiveGold() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"receive_gold", "guild", null, data, "guild_request"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Food received through a guild request; same layout as the energy variant.
		/// </summary>
		public static global::haxe.root.Array<object> GuildHelp_ReceiveFood() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"receive_food", "guild", null, data, "guild_request"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// st1 is built as "receive_essence_" plus the type, the same string parseType("essences",
		/// positive, type) gives, e.g. "water" gives "receive_essence_water".
		/// </summary>
		public static global::haxe.root.Array<object> GuildHelp_ReceiveEssence(string essenceType) {
			object reason = null;
			string type = global::haxe.lang.Runtime.concat("receive_essence_", essenceType);
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{type, "guild", null, data, "guild_request"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Gold spent on a guild gift; the name "guild_gift" separates it from the receive
		/// variants.
		/// </summary>
		public static global::haxe.root.Array<object> GuildHelp_SpendGold() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"spend_gold", "guild", null, data, "guild_gift"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Food spent on a guild gift.
		/// </summary>
		public static global::haxe.root.Array<object> GuildHelp_SpendFood() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"spend_food", "guild", null, data, "guild_gift"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// st1 is "spend_essence_" plus the type, matching parseType for "essences" with a value of
		/// zero or less.
		/// </summary>
		public static global::haxe.root.Array<object> GuildHelp_SpendEssence(string essenceType) {
			object reason = null;
			string type = global::haxe.lang.Runtime.concat("spend_essence_", essenceType);
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{type, "guild", null, data, "guild_gift"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Crystal spend to clear the help cooldown: st1 "spend_crystals", st2 "guild_help", st3
		/// "cooldown" and the fixed name "help".
		/// </summary>
		public static global::haxe.root.Array<object> GuildHelp_ReleaseHelpCooldown() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"spend_crystals", "guild_help", "cooldown", data, "help"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Same as the help cooldown record, but the name is the resource id whose cooldown is
		/// cleared.
		/// </summary>
		public static global::haxe.root.Array<object> GuildHelp_ReleaseResourceCooldown(string resourceId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"spend_crystals", "guild_help", "cooldown", data, resourceId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Crystal spend for asking guild members for a resource: st3 is "ask" instead of
		/// "cooldown", and the name is the resource id.
		/// </summary>
		public static global::haxe.root.Array<object> GuildHelp_RequestEssence(string resourceId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"spend_crystals", "guild_help", "ask", data, resourceId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Guild creation is logged as a gold spend: st1 "spend_gold", st2 "guild" and the name
		/// "guild_create".
		/// </summary>
		public static global::haxe.root.Array<object> CreateGuild() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"spend_gold", "guild", null, data, "guild_create"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Records a received gift. st1 comes from parseType with a fixed positive value of 1, so
		/// it is always a "receive_" string. The name is "gift_free" or "gift_paid", and userId is
		/// not stored.
		/// </summary>
		public static global::haxe.root.Array<object> CreateForReceivedGift(bool isFree, string typeId, string userId) {
			// Example: "real_balance" becomes "real" and then "receive_crystals"; any other type
			// id, say "earth", becomes "essences" and then "receive_essence_earth".
			string type = global::mimevel.modules._Reason.Reason_Impl_.parseType(global::mimevel.modules._Reason.Reason_Impl_.convertResourceType(typeId), 1, typeId);
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object reason = null;
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// st2 is "gifts" for both received and spent gift records.
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{type, "gifts", null, data, ((isFree) ? ("gift_free") : ("gift_paid"))}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			// Only non-crystal gifts get a top-level essenceType, which holds the raw type id.
			if ((!global::haxe.lang.Runtime.valEq(typeId, "real_balance"))) {
				global::haxe.lang.Runtime.setField(reason, "essenceType", 1601556714, typeId);
			}
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Records what the player spent to send gifts, with the recipient's user id added to data.
		/// Builds its array empty and pushes one record, so it also returns exactly one entry.
		/// </summary>
		public static global::haxe.root.Array<object> CreateForSpentForGifts(string typeId, string userId) {
			global::haxe.root.Array<object> result = new global::haxe.root.Array<object>();
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object reason = null;
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// st1 is "spend_crystals" whatever the type; the name is "crystal" for "real_balance"
			// and the raw type id otherwise.
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"spend_crystals", "gifts", null, data, ((global::haxe.lang.Runtime.valEq(typeId, "real_balance")) ? ("crystal") : (typeId))}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			// Same rule as the received case: essenceType is set only when the type is not
			// "real_balance".
			if ((!global::haxe.lang.Runtime.valEq(typeId, "real_balance"))) {
				global::haxe.lang.Runtime.setField(reason, "essenceType", 1601556714, typeId);
			}
			// data.user_id is the only place the other player's id appears.
			global::haxe.lang.Runtime.setField(global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true), "user_id", 1869947023, userId);
			global::haxe.lang.Runtime.callField(result, "push", 1161043000, new global::haxe.root.Array<object>(new object[]{reason}));
			return result;
		}
		
		
		/// <summary>
		/// Sent-gift record: st1 "send_gift", st2 "req" when sent for a wish and "unreq" otherwise,
		/// and a name built from type plus cost suffix.
		/// </summary>
		public static global::haxe.root.Array<object> CreateForSentGift(bool isFree, string typeId, bool forWish, string userId) {
			// "real_balance" is renamed to "crystal" before the suffix is added, so the name never
			// contains "real_balance".
			string type = ((global::haxe.lang.Runtime.valEq(typeId, "real_balance")) ? ("crystal") : (typeId));
			// Example: "real_balance", free gives "crystal_free"; "gold", paid gives "gold_paid".
			type = global::haxe.lang.Runtime.concat(type, ((isFree) ? ("_free") : ("_paid")));
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object reason = null;
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// The receiving user's id goes into data.user_id right after construction.
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"send_gift", ((forWish) ? ("req") : ("unreq")), null, data, type}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			global::haxe.lang.Runtime.setField(global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true), "user_id", 1869947023, userId);
			if ((!global::haxe.lang.Runtime.valEq(typeId, "real_balance"))) {
				global::haxe.lang.Runtime.setField(reason, "essenceType", 1601556714, typeId);
			}
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Gift request record: st1 "gift_request", st2 "send" or "receive" by the flag, and the
		/// requested type as the name, with "real_balance" shown as "crystal". No essenceType is
		/// set here, unlike the other gift factories.
		/// </summary>
		public static global::haxe.root.Array<object> CreateForGiftRequest(string typeId, bool send, string userId) {
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object reason = null;
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// Same crystal renaming as CreateForSpentForGifts and CreateForSentGift.
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"gift_request", ((send) ? ("send") : ("receive")), null, data, ((global::haxe.lang.Runtime.valEq(typeId, "real_balance")) ? ("crystal") : (typeId))}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			global::haxe.lang.Runtime.setField(global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true), "user_id", 1869947023, userId);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Fixed record named "sharing" with all strings null.
		/// </summary>
		public static global::haxe.root.Array<object> CreateSharing() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "sharing"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Fixed record named "ad_reward" with all strings null.
		/// </summary>
		public static global::haxe.root.Array<object> CreateAdReward() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "ad_reward"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Fixed record named "offer_reward" with all strings null.
		/// </summary>
		public static global::haxe.root.Array<object> CreateOfferReward() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "offer_reward"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Payment record with st2 "donat" and the purchased type id as the name; the data object
		/// then gets the type id again plus whether the purchase included a pack.
		/// </summary>
		public static global::haxe.root.Array<object> createPayment(string typeId, bool hasPack) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "donat", null, data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			// data.type_id repeats the name and data.has_iap_pack stores the hasPack flag as
			// given.
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, typeId);
			global::haxe.lang.Runtime.setField(data2, "has_iap_pack", 801318629, hasPack);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Quest reward: st2 "quest", the quest id as the name and again in data.quest_id.
		/// </summary>
		public static global::haxe.root.Array<object> CreateCollectQuestReward(string _questId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "quest", null, data, _questId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "quest_id", 648609624, _questId);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Achievement reward: st2 "achievement" and the quest id as name; unlike the quest
		/// variant, data stays empty.
		/// </summary>
		public static global::haxe.root.Array<object> CreateCollectAchievementReward(string _questId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "achievement", null, data, _questId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Perk reset with st2 "reset_perks" and the given type id as the name.
		/// </summary>
		public static global::haxe.root.Array<object> createResetPerks(string _typeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "reset_perks", null, data, _typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Quest skip: st2 "skip_quest_stage", the quest id in st3 and the condition id as the
		/// name.
		/// </summary>
		public static global::haxe.root.Array<object> CreateBuyQuestState(string _questId, string _conditionId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "skip_quest_stage", _questId, data, _conditionId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Returns true only when the item's definition exists and has a "build_result" field; an
		/// unknown id returns false. CreateBuyObstacleDragon, CreateCleanObstacle and
		/// CreateCompleteCleanObstacle use this to choose between building and obstacle wording.
		/// </summary>
		public static bool ObstacleIsRuin(string id) {
			object mapItem = global::mimevel.modules._Reason.CopyObject.copyObject<object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", id})));
			// A missing definition yields null here, so unknown ids count as not a ruin instead of
			// failing in hasField.
			if ((mapItem == null)) {
				return false;
			}
			// Only whether the field is present matters; its value is not read.
			return global::haxe.root.Reflect.hasField(mapItem, "build_result");
		}
		
		
		/// <summary>
		/// Records hiring a dragon for an obstacle slot. The slot's "substitution_view" from the
		/// item's clean_dragons list becomes the name; st2 and st3 depend on the item's
		/// map_item_type and on ObstacleIsRuin.
		/// </summary>
		public static global::haxe.root.Array<object> CreateBuyObstacleDragon(string _typeId, int _slotIndex) {
			object reason = null;
			// Reads map_items, typeId, clean_dragons, dragons from the definitions, copies it and
			// casts it to an array; _slotIndex must be a valid index into that list.
			global::haxe.root.Array<object> dragons = ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (global::mimevel.modules._Reason.CopyObject.copyObject<object>(((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", _typeId, "clean_dragons", "dragons"})))))))))))));
			// Items whose map_item_type is "dragon_quest" get st2 "hire_dragon_task" and no st3.
			if (global::haxe.lang.Runtime.valEq(global::haxe.lang.Runtime.toString(global::mimevel.modules._Reason.CopyObject.copyObject<object>(global::haxe.lang.Runtime.toString(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", _typeId, "map_item_type"}))))), "dragon_quest")) {
				object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				// Same slot and field as the other branch; only st2 and st3 differ between the
				// branches.
				string substitutionView = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(dragons[_slotIndex], "substitution_view", 1103942695, true));
				int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
				reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "hire_dragon_task", null, data, substitutionView}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			}
			else {
				// Other items: a ruin (definition with build_result) gives "hire_dragon_build",
				// anything else "hire_dragon_obstacle".
				bool isBuilding = global::mimevel.modules._Reason.Reason_Impl_.ObstacleIsRuin(_typeId);
				string _type = ((isBuilding) ? ("hire_dragon_build") : ("hire_dragon_obstacle"));
				object data2 = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				string substitutionView2 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(dragons[_slotIndex], "substitution_view", 1103942695, true));
				int level2 = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
				// This branch also stores the item type id in st3, which the dragon_quest branch
				// leaves null.
				reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, _type, _typeId, data2, substitutionView2}, new int[]{1919096196, 2106494775}, new double[]{((double) (level2) ), ((double) (1) )});
			}
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Starting to clear an obstacle: st2 is "buildings" for a ruin and "clean_obstacle"
		/// otherwise, with the type id as the name.
		/// </summary>
		public static global::haxe.root.Array<object> CreateCleanObstacle(string _typeId) {
			bool isBuilding = global::mimevel.modules._Reason.Reason_Impl_.ObstacleIsRuin(_typeId);
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, ((isBuilding) ? ("buildings") : ("clean_obstacle")), null, data, _typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Builds the same record as CreateCleanObstacle for the same type id, using the same ruin
		/// test.
		/// </summary>
		public static global::haxe.root.Array<object> CreateCompleteCleanObstacle(string _typeId) {
			bool isBuilding = global::mimevel.modules._Reason.Reason_Impl_.ObstacleIsRuin(_typeId);
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, ((isBuilding) ? ("buildings") : ("clean_obstacle")), null, data, _typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Completion of a dragon-cleared obstacle: st2 "obstacle_dragon" and the type id as the
		/// name, with no ruin test.
		/// </summary>
		public static global::haxe.root.Array<object> CreateCompleteCleanDragonObstacle(string _typeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "obstacle_dragon", null, data, _typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Income collected from an item: st2 "gain_from_hab" and the type id as the name.
		/// </summary>
		public static global::haxe.root.Array<object> CreateCollectCash(string _typeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "gain_from_hab", null, data, _typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Wraps createBuyNextStateExtendedFormat into the array form the other factories return;
		/// when no speed-up type is known for itemId the array is empty rather than holding a null.
		/// </summary>
		public static global::haxe.root.Array<object> createBuyNextState(int itemId, string typeId, string objectId) {
			object reason = global::mimevel.modules._Reason.Reason_Impl_.createBuyNextStateExtendedFormat(itemId, typeId, null);
			// An empty array lets callers loop over the result without a null check.
			if ((reason == null)) {
				return new global::haxe.root.Array<object>(new object[]{});
			}
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Finds the type id of the item where a dragon is located: reads the dragon from storage
		/// at "map.dragons.&lt;id&gt;", takes its location_id as an int, then reads
		/// "map.items.&lt;location&gt;.type_id".
		/// </summary>
		public static string GetNurseryTypeId(int dragonId) {
			global::haxe.root.globals.context.map.getItemType(dragonId);
			// The key is built from the int id, e.g. dragon 12 gives "map.dragons.12".
			object dragon = global::haxe.root.globals.context.storage.getProperty(("map.dragons." + global::haxe.lang.Runtime.toString(((object) (dragonId)))), true);
			// Example: location_id 40.0 is truncated to 40, so the key is "map.items.40.type_id".
			string typeId = global::haxe.lang.Runtime.toString(global::haxe.root.globals.context.storage.getProperty(("map.items." + global::haxe.lang.Runtime.toString(((int) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(dragon, "location_id", 54727397, true))) ))) + (".type_id"), true));
			return typeId;
		}
		
		
		/// <summary>
		/// Returns a single speed-up record, or null when SpeedUpType.getType gives no type for
		/// itemId. st2 is always "speed_up"; what goes into st3 and name depends on the type.
		/// </summary>
		public static object createBuyNextStateExtendedFormat(int itemId, string typeId, string objectId) {
			string type = global::mimevel.modules._Reason.SpeedUpType.getType(itemId);
			// Compares with the null string default; a null type means nothing can be recorded,
			// and createBuyNextState turns that into an empty array.
			if ((type == default(string))) {
				return null;
			}
			switch (type) {
				// Type "flying_island": the type string itself becomes the name and st3 stays
				// null; typeId is not stored.
				case "flying_island":
				{
					object buyReason = null;
					int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
					object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					buyReason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "speed_up", null, data, type}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
					return buyReason;
				}
				
				
				// Type "hatch": itemId is treated as a dragon id, and the type id of the item
				// holding that dragon goes into st3 while typeId is the name.
				case "hatch":
				{
					object buyReason = null;
					// Needs the storage entries that GetNurseryTypeId reads; for a hatch the
					// dragon must already be in "map.dragons".
					string hatchTypeId = global::mimevel.modules._Reason.Reason_Impl_.GetNurseryTypeId(itemId);
					int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
					object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					buyReason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "speed_up", hatchTypeId, data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
					return buyReason;
				}
				
				
				// Any other type: the speed-up type goes into st3 and typeId is the name.
				default:
				{
					object buyReason = null;
					int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
					object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					buyReason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "speed_up", type, data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
					return buyReason;
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Fixed record named "state" whose only variable part is data.type_id.
		/// </summary>
		public static global::haxe.root.Array<object> CreateState(string _typeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "state"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, _typeId);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Fixed record named "daily_reward" with empty data.
		/// </summary>
		public static global::haxe.root.Array<object> CreateReceiveDailyReward() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "daily_reward"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// League result: st2 "league" and the league count turned into a string as the name, e.g.
		/// 5 gives "5".
		/// </summary>
		public static global::haxe.root.Array<object> CreateLeagueComplete(int leagueCount) {
			object reason = null;
			string _leagueCount = global::haxe.root.Std.@string(leagueCount);
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "league", null, data, _leagueCount}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Ultimate ability use: st2 "fight_use_ultimate_ability", skill id as the name and the
		/// dragon id, given as a string, in data.dragon_id.
		/// </summary>
		public static global::haxe.root.Array<object> DLFBuySuperSkill(string skillId, string dragonId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "fight_use_ultimate_ability", null, data, skillId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "dragon_id", 27282887, dragonId);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Crystal spend on energy: st2 "recover_energy" and the fixed name "real_balance".
		/// </summary>
		public static global::haxe.root.Array<object> DLFSpendRealOnEnergyRecover() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "recover_energy", null, data, "real_balance"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Counterpart record for the energy received: only the name "buy_energy" is set.
		/// </summary>
		public static global::haxe.root.Array<object> DLFEnergyRecoverBought() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "buy_energy"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Slot unlock: st2 "fight_slot_unlock", the slot index as a string in st3 (index 2 gives
		/// "2") and the type id as the name.
		/// </summary>
		public static global::haxe.root.Array<object> DLFUnlockDragonSlot(string typeId, int slotIndex) {
			object reason = null;
			string index = global::haxe.root.Std.@string((object) (slotIndex));
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "fight_slot_unlock", index, data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Spell upgrade: st2 "fight_ability", skill id as the name; here data.dragon_id gets an
		/// int, while DLFBuySuperSkill stores a string.
		/// </summary>
		public static global::haxe.root.Array<object> DLFUpgradeSpell(string skillId, int dragonId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "fight_ability", null, data, skillId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "dragon_id", 27282887, dragonId);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Fixed record with only a constant name, the matching first-time reward key, and empty
		/// data.
		/// </summary>
		public static global::haxe.root.Array<object> CreateFirstTimeGameCenterReward() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "first_time_gamecenter_reward"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Evolution start for the dragon with map id itemId: reads its type id and optional
		/// evolution counter from storage, puts "evolve_stage_&lt;counter&gt;" in st3 and the type
		/// id as the name.
		/// </summary>
		public static global::haxe.root.Array<object> createStartEvolution(int itemId) {
			// Reads "map.dragons.<itemId>.type_id"; the dragon must exist in storage.
			string dragonTypeId = global::haxe.lang.Runtime.toString(global::haxe.root.globals.context.storage.getProperty(("map.dragons." + global::haxe.lang.Runtime.toString(((object) (itemId)))) + (".type_id"), true));
			// A missing counter gives a Null<int> with no value instead of a default of 0.
			haxe.lang.Null<int> evolutionCounter = ((global::haxe.root.globals.context.storage.has_property(("map.dragons." + global::haxe.lang.Runtime.toString(((object) (itemId)))) + (".evolution_counter"))) ? (global::haxe.lang.Null<object>.ofDynamic<int>(global::haxe.root.globals.context.storage.getProperty(("map.dragons." + global::haxe.lang.Runtime.toString(((object) (itemId)))) + (".evolution_counter"), true))) : (new haxe.lang.Null<int>(default(int), true)));
			object reason = null;
			// Example: evolution_counter 1 gives st3 "evolve_stage_1".
			string _type = ("evolve_stage_" + global::haxe.lang.Runtime.toString(evolutionCounter.toDynamic()));
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "evolve_dragon", _type, data, dragonTypeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, dragonTypeId);
			// The counter is stored a second time in data.evolve_stage, next to data.type_id.
			global::haxe.lang.Runtime.setField(data2, "evolve_stage", 2052660284, evolutionCounter.toDynamic());
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Tournament reward record: st3 is the reward's "type" and the name is its
		/// "required_count" as a string; the reward's type and name are also copied into data.
		/// </summary>
		public static global::haxe.root.Array<object> createTournamentReward(object reward) {
			object reason = null;
			string tType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward, "type", 1292432058, true));
			// required_count is read as a number, truncated to int, then made a string, e.g. 3.0
			// gives "3".
			string tcount = global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(reward, "required_count", 82243247, true))) ));
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "tournament_reward", tType, data, tcount}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			// data.reward_type holds the raw type value, not the string from st3.
			global::haxe.lang.Runtime.setField(data2, "reward_type", 2065375434, global::haxe.lang.Runtime.getField(reward, "type", 1292432058, true));
			global::haxe.lang.Runtime.setField(data2, "reward_name", 1997643867, global::haxe.lang.Runtime.getField(reward, "name", 1224700491, true));
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Makes one record for each amulet or armor in a forge reward list and skips entries of
		/// any other item_type, so the result can be shorter than the input. reward must not be
		/// null, since its length is read directly; an empty list gives an empty array.
		/// </summary>
		public static global::haxe.root.Array<object> createTournamentForgeReward(global::haxe.root.Array<object> reward) {
			global::haxe.root.Array<object> reasons = new global::haxe.root.Array<object>();
			{
				// The count is fixed at the start, so the loop covers the list's starting length.
				int index = 0; int count = reward.length;
				while ((index < count)) {
					int i = index++;
					object forgeReward = reward[i];
					string itemType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(forgeReward, "item_type", 1826096294, true));
					// Entries with item_type "amulet" or "armor" get st1 "amulets" or "armors",
					// st2 "gain", st3 "tournament_reward" and the item's type_id as the name;
					// there is no default case.
					switch (itemType) {
						case "amulet":
						{
							object reason = null;
							string typeId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(forgeReward, "type_id", 2027188096, true));
							int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
							object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
							reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"amulets", "gain", "tournament_reward", data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
							global::haxe.lang.Runtime.callField(reasons, "push", 1161043000, new global::haxe.root.Array<object>(new object[]{reason}));
							break;
						}
						
						
						case "armor":
						{
							object reason = null;
							string typeId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(forgeReward, "type_id", 2027188096, true));
							int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
							object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
							reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"armors", "gain", "tournament_reward", data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
							global::haxe.lang.Runtime.callField(reasons, "push", 1161043000, new global::haxe.root.Array<object>(new object[]{reason}));
							break;
						}
						
						
					}
				}
			}
			return reasons;
		}
		
		
		/// <summary>
		/// Essence purchase paid with crystals: st2 "buy_essences", essence type as the name and in
		/// data.type_id, with data.for_real true and the item's typeId in data.object_id.
		/// </summary>
		public static global::haxe.root.Array<object> createBuyEssencesForRealBalance(string essenceType, string typeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "buy_essences", null, data, essenceType}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, essenceType);
			global::haxe.lang.Runtime.setField(data2, "for_real", 1699708820, true);
			global::haxe.lang.Runtime.setField(data2, "object_id", 1133212827, typeId);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Matching receive-side record named "real_balance": data gets for_real and object_id, and
		/// the essence type goes into the top-level essenceType field instead of data.
		/// </summary>
		public static global::haxe.root.Array<object> createReceiveEssencesForRealBalance(string essenceType, string typeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "real_balance"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "for_real", 1699708820, true);
			global::haxe.lang.Runtime.setField(data2, "object_id", 1133212827, typeId);
			global::haxe.lang.Runtime.setField(reason, "essenceType", 1601556714, essenceType);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Resource purchase paid with crystals: st2 "buy_resource", the resource balance type as
		/// the name, data.for_real true.
		/// </summary>
		public static global::haxe.root.Array<object> createBuyResourceForRealBalance(string resourceBalanceType) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "buy_resource", null, data, resourceBalanceType}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "for_real", 1699708820, true);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Receive-side record for the same purchase: name "real_balance" with only data.for_real
		/// set.
		/// </summary>
		public static global::haxe.root.Array<object> createReceiveResourceForRealbalance(string resourceBalanceType) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "real_balance"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "for_real", 1699708820, true);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Crafting record whose st2 comes from itemType: "amulet" gives "craft_amulet", "armor"
		/// gives "craft_armor", and any other value leaves st2 null. The type id is the name and
		/// data.type_id.
		/// </summary>
		public static global::haxe.root.Array<object> createCraftForgeItem(string typeId, string itemType) {
			string type = default(string);
			// No default case, so type keeps its initial null for unmatched item types.
			switch (itemType) {
				case "amulet":
				{
					type = "craft_amulet";
					break;
				}
				
				
				case "armor":
				{
					type = "craft_armor";
					break;
				}
				
				
			}
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, type, null, data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, typeId);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Crafting record with st1 "amulets" or "armors", st2 "gain" and st3 "craft_amulet" or
		/// "craft_armor", plus data.type_id, the cost and, for armor, a level of 1.
		/// </summary>
		public static global::haxe.root.Array<object> createServerLogicCraftForgeItem(string typeId, string itemType, object cost) {
			object reason = null;
			switch (itemType) {
				case "amulet":
				{
					object amuletReason = null;
					int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
					object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					amuletReason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"amulets", "gain", "craft_amulet", data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
					reason = amuletReason;
					break;
				}
				
				
				case "armor":
				{
					object armorReason = null;
					int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
					object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					armorReason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"armors", "gain", "craft_armor", data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
					reason = armorReason;
					break;
				}
				
				
			}
			// These data writes come after the switch and go to whichever record it built.
			global::haxe.lang.Runtime.setField(global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true), "type_id", 2027188096, typeId);
			// Only armor gets data.lvl, always 1 for a newly crafted piece.
			if (global::haxe.lang.Runtime.valEq(itemType, "armor")) {
				global::haxe.lang.Runtime.setField(global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true), "lvl", 5397154, 1);
			}
			// cost is stored as given, whatever its shape.
			global::haxe.lang.Runtime.setField(global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true), "cost", 1103412813, cost);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Sale of a forge item: st1 "amulets" or "armors", st2 "spend", st3 "sell_amulet" or
		/// "sell_armor". The level argument is the item's level for data.lvl, while the record's
		/// own level is still the player's level read from storage.
		/// </summary>
		public static global::haxe.root.Array<object> createSellForgeItem(int itemId, string typeId, string itemType, object cost, object contents_cost, haxe.lang.Null<int> level) {
			object reason = null;
			switch (itemType) {
				case "amulet":
				{
					object amuletReason = null;
					int playerLevel = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
					object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					amuletReason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"amulets", "spend", "sell_amulet", data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (playerLevel) ), ((double) (1) )});
					reason = amuletReason;
					break;
				}
				
				
				case "armor":
				{
					object armorReason = null;
					int playerLevel = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
					object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					armorReason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"armors", "spend", "sell_armor", data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (playerLevel) ), ((double) (1) )});
					reason = armorReason;
					break;
				}
				
				
			}
			// type_id and item_id are written for both item kinds after the switch.
			global::haxe.lang.Runtime.setField(global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true), "type_id", 2027188096, typeId);
			global::haxe.lang.Runtime.setField(global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true), "item_id", 1602280135, itemId);
			// data.lvl is written only when a level was passed; a Null<int> without a value leaves
			// the key out rather than storing 0.
			if (level.hasValue) {
				global::haxe.lang.Runtime.setField(global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true), "lvl", 5397154, level.value);
			}
			global::haxe.lang.Runtime.setField(global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true), "cost", 1103412813, cost);
			global::haxe.lang.Runtime.setField(global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true), "contents_cost", 289871570, contents_cost);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Automatic amulet sale: st3 "autosell_amulet". The armorId argument is stored as
		/// data.item_id; the optional level becomes data.lvl only when it has a value, and cost is
		/// always stored.
		/// </summary>
		public static global::haxe.root.Array<object> createAutoSellAmulet(int armorId, string typeId, object cost, haxe.lang.Null<int> level) {
			object reason = null;
			int _level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"amulets", "spend", "autosell_amulet", data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (_level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, typeId);
			global::haxe.lang.Runtime.setField(data2, "item_id", 1602280135, armorId);
			if (level.hasValue) {
				global::haxe.lang.Runtime.setField(data2, "lvl", 5397154, level.value);
			}
			global::haxe.lang.Runtime.setField(data2, "cost", 1103412813, cost);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Amulet destroyed during augmentation: st3 "destroy_amulet", with type_id, item_id and
		/// the optional lvl in data, but no cost.
		/// </summary>
		public static global::haxe.root.Array<object> createAugmentDestroyAmulet(int armorId, string typeId, haxe.lang.Null<int> level) {
			object reason = null;
			int _level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"amulets", "spend", "destroy_amulet", data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (_level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, typeId);
			global::haxe.lang.Runtime.setField(data2, "item_id", 1602280135, armorId);
			if (level.hasValue) {
				global::haxe.lang.Runtime.setField(data2, "lvl", 5397154, level.value);
			}
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Amulet inserted into armor: the amulet type is the name and data.type_id, while
		/// data.armor_type and data.item_id describe the armor and data.cost holds the cost.
		/// </summary>
		public static global::haxe.root.Array<object> createInsertAmuletInArmor(string amuletType, int armorId, string armorType, object cost) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"amulets", "spend", "insert_amulet", data, amuletType}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "cost", 1103412813, cost);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, amuletType);
			global::haxe.lang.Runtime.setField(data2, "armor_type", 1120564154, armorType);
			global::haxe.lang.Runtime.setField(data2, "item_id", 1602280135, armorId);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Same layout as createInsertAmuletInArmor with st3 "remove_amulet"; both record the
		/// amulet as a spend.
		/// </summary>
		public static global::haxe.root.Array<object> createRemoveAmulet(string amuletType, int armorId, string armorType, object cost) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"amulets", "spend", "remove_amulet", data, amuletType}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "cost", 1103412813, cost);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, amuletType);
			global::haxe.lang.Runtime.setField(data2, "armor_type", 1120564154, armorType);
			global::haxe.lang.Runtime.setField(data2, "item_id", 1602280135, armorId);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Simple augmentation purchase: st2 "augment_armor" and the type id as the name, without
		/// the level or sacrificed items.
		/// </summary>
		public static global::haxe.root.Array<object> createBuyAugmentArmor(string typeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "augment_armor", null, data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Detailed augmentation: st1 "armors", st2 "upgrade", st3 "augment_armor". The level
		/// argument is the armor's level and goes into data.lvl, while the record's level field is
		/// the player's level.
		/// </summary>
		public static global::haxe.root.Array<object> createServerLogicAugmentArmor(string typeId, int level, global::haxe.root.Array<object> sacrifice) {
			object reason = null;
			int _level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"armors", "upgrade", "augment_armor", data, typeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (_level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, typeId);
			// data.extra holds the sacrifice array itself, the same key other records use for
			// strings.
			global::haxe.lang.Runtime.setField(data2, "lvl", 5397154, level);
			global::haxe.lang.Runtime.setField(data2, "extra", 1998756496, sacrifice);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Putting armor on a dragon is recorded as an armor spend: the armor type is the name and
		/// data.armor_type, while data.type_id holds the dragon's type id, not the armor's.
		/// </summary>
		public static global::haxe.root.Array<object> createWearArmor(int armorId, int dragonId, string dragonTypeId, string armorTypeId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"armors", "spend", "wear_armor", data, armorTypeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "dragon_id", 27282887, dragonId);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, dragonTypeId);
			global::haxe.lang.Runtime.setField(data2, "item_id", 1602280135, armorId);
			global::haxe.lang.Runtime.setField(data2, "armor_type", 1120564154, armorTypeId);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Removing armor is recorded as a gain with st3 "unwear_armor"; data mirrors
		/// createWearArmor, plus data.lvl only when a level is given.
		/// </summary>
		public static global::haxe.root.Array<object> createUnwearArmor(int armorId, int dragonId, string dragonTypeId, string armorTypeId, haxe.lang.Null<int> level) {
			object reason = null;
			int _level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"armors", "gain", "unwear_armor", data, armorTypeId}, new int[]{1919096196, 2106494775}, new double[]{((double) (_level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "dragon_id", 27282887, dragonId);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, dragonTypeId);
			global::haxe.lang.Runtime.setField(data2, "item_id", 1602280135, armorId);
			global::haxe.lang.Runtime.setField(data2, "armor_type", 1120564154, armorTypeId);
			if (level.hasValue) {
				global::haxe.lang.Runtime.setField(data2, "lvl", 5397154, level.value);
			}
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Fixed record named "receive_by_cheat", matching the CHEAT constant.
		/// </summary>
		public static global::haxe.root.Array<object> createCheat() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "receive_by_cheat"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Dragon spent on the map: st1 "spend_dragon", st2 "spray_map_dragon", dragon type as the
		/// name and data.type_id.
		/// </summary>
		public static global::haxe.root.Array<object> createSprayDragon(string dragonType) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"spend_dragon", "spray_map_dragon", null, data, dragonType}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, dragonType);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Same layout as createSprayDragon with st2 "use_deffered_dragon".
		/// </summary>
		public static global::haxe.root.Array<object> createUseDefferedDragon(string dragonType) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"spend_dragon", "use_deffered_dragon", null, data, dragonType}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, dragonType);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Fixed record named "place_dragon" with empty data; the dragon type is not stored.
		/// </summary>
		public static global::haxe.root.Array<object> createPlaceDragon(string dragonType) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "place_dragon"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Gifted dragon received: st1 "get_dragon", st2 "get_gifted_dragon", dragon type as the
		/// name and in data.type_id.
		/// </summary>
		public static global::haxe.root.Array<object> createGetGiftedDragon(string dragonType) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"get_dragon", "get_gifted_dragon", null, data, dragonType}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, dragonType);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Bred dragon: st1 "get_dragon", st2 "breed", with the dragon type as the name and in
		/// data.type_id.
		/// </summary>
		public static global::haxe.root.Array<object> createBreedNewDragon(string dragonType) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{"get_dragon", "breed", null, data, dragonType}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, dragonType);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Fixed record named "invite_gift" with empty data.
		/// </summary>
		public static global::haxe.root.Array<object> createReceiveInviteGift() {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "invite_gift"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Fixed name "admin_reward"; the reward id is kept only in data.type_id.
		/// </summary>
		public static global::haxe.root.Array<object> createAdminReward(string rewardId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "admin_reward"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, rewardId);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Fixed name "ad_watch"; the ad definition id is kept in data.type_id.
		/// </summary>
		public static global::haxe.root.Array<object> CreateUnityAdReason(string adDefId) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, "ad_watch"}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "type_id", 2027188096, adDefId);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Picks one of four names from two flags; the record has no strings set and empty data.
		/// </summary>
		public static global::haxe.root.Array<object> createKilledDragonReward(bool isLeague, bool isFirstTime) {
			string reasonName = default(string);
			// First-time wins take priority: isFirstTime with isLeague gives
			// "first_battle_league", isFirstTime alone "first_battle_tournament"; later wins give
			// "league_win" or "tournament_win".
			if (isFirstTime) {
				if (isLeague) {
					reasonName = "first_battle_league";
				}
				else {
					reasonName = "first_battle_tournament";
				}
			}
			else if (isLeague) {
				reasonName = "league_win";
			}
			else {
				reasonName = "tournament_win";
			}
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, null, null, data, reasonName}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Error record: st2 "error", the given type as the name and the extra text in data.extra.
		/// </summary>
		public static global::haxe.root.Array<object> createError(string type, string extra) {
			object reason = null;
			int level = (global::haxe.root.globals.context.storage.has_property("player.level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (((int) (0) ));
			object data = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			reason = new haxe.lang.DynamicObject(new int[]{5744752, 5744753, 5744754, 1113806378, 1224700491}, new object[]{null, "error", null, data, type}, new int[]{1919096196, 2106494775}, new double[]{((double) (level) ), ((double) (1) )});
			object data2 = global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true);
			global::haxe.lang.Runtime.setField(data2, "extra", 1998756496, extra);
			return new global::haxe.root.Array<object>(new object[]{reason});
		}
		
		
		/// <summary>
		/// Chooses the action string for a reason: a non-null st1 wins; otherwise parseType derives
		/// it from the resource type, the sign of value and the reason's essenceType field. Records
		/// from most factories here leave st1 null and so take the parseType path.
		/// </summary>
		public static string getParam(object reason, string resourceType, int value) {
			string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "st1", 5744752, true));
			// Only null triggers the fallback; any non-null st1 is returned, whatever the resource
			// or value.
			if ((type != default(string))) {
				return type;
			}
			// Example: st1 null, resourceType "gold", value -100 gives "spend_gold"; resourceType
			// "essences", value 20, essenceType "fire" gives "receive_essence_fire".
			return global::mimevel.modules._Reason.Reason_Impl_.parseType(resourceType, value, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "essenceType", 1601556714, true)));
		}
		
		
		/// <summary>
		/// Maps a gift type id to a parseType resource type: "real_balance" gives "real", and any
		/// other value gives "essences".
		/// </summary>
		public static string convertResourceType(string typeId) {
			string type = string.Empty;
			if (global::haxe.lang.Runtime.valEq(typeId, "real_balance")) {
				type = "real";
			}
			else {
				type = "essences";
			}
			return type;
		}
		
		
		/// <summary>
		/// Turns a resource type and a signed amount into an action string: a value above 0 means
		/// receive, while 0 or less means spend. Unknown resource types return null, which callers
		/// such as getParam pass on.
		/// </summary>
		public static string parseType(string resourceType, int value, string essenceType) {
			switch (resourceType) {
				case "energy":
				{
					// Zero is not positive, so an amount of 0 counts as a spend, e.g. ("energy",
					// 0) gives "spend_energy".
					if ((value > 0)) {
						return "receive_energy";
					}
					return "spend_energy";
				}
				
				
				// The essence type is appended as given, e.g. ("essences", 5, "air") gives
				// "receive_essence_air" and a value of -5 gives "spend_essence_air".
				case "essences":
				{
					return global::haxe.lang.Runtime.concat(((value > 0) ? ("receive_essence_") : ("spend_essence_")), essenceType);
				}
				
				
				case "food":
				{
					if ((value > 0)) {
						return "receive_food";
					}
					return "spend_food";
				}
				
				
				case "gold":
				{
					if ((value > 0)) {
						return "receive_gold";
					}
					return "spend_gold";
				}
				
				
				case "real":
				{
					if ((value > 0)) {
						return "receive_crystals";
					}
					return "spend_crystals";
				}
				
				
				// Experience has only a receive form, so any value, even a negative one, gives
				// "receive_exp".
				case "total_exp":
				{
					return "receive_exp";
				}
				
				
				// Any resource type not listed above, including "real_balance" before
				// convertResourceType, returns null.
				default:
				{
					return default(string);
				}
				
			}
			
		}
	}
}
