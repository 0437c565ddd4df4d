/*
 * Holds the game's shared configuration as compile-time constants and static fields: resource
 * paths, scene names, server status strings, tool and category names, UI element identifiers,
 * localization keys, timing values and colors. Nothing here runs at runtime except the static
 * initializers for the arrays, lists and colors. Those run the first time a non-const static
 * member of their own class is touched, and the nested classes initialize separately. Const values
 * are copied into each caller when it is compiled. The non-readonly static fields can be
 * reassigned by any code, and every reader shares whatever was last stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public static class Constants
{
	public const string DIALOG_LOADING_PATH = "Content/Prefabs/GUI/Loading/DialogLoading";
	/// <summary>
	/// Seconds in 24 hours (24 × 60 × 60). MHelpInterval and FreeGiftInterval below hold 86400000,
	/// which is this value times 1000.
	/// </summary>
	public const int SEC_IN_DAY = 86400;
	public const string DIALOG_BATTLE_LOADING_PATH = "Content/Prefabs/GUI/Loading/DLFScreenBattleLoading/DLFScreenBattleLoading";
	/// <summary>
	/// Bytes per kilobyte, typed as float so that dividing a byte count by it keeps the fraction
	/// instead of truncating. For example, 1536 / KILLO gives 1.5.
	/// </summary>
	public const float KILLO = 1024f;
	/// <summary>
	/// A mutable shared flag, not a constant. It is false at the start of each process run, and any
	/// code may set it, so readers see whatever the last writer stored.
	/// </summary>
	public static bool SessionStarted = false;
	public const string LAST_PLAYED_VERSION = "prevVersion";
	public const float FUNCTION_UPDATE_TIME = 3f;
	public const int SHARED_LOGIC_TASK_COUNT = 4;
	public const float SHARED_LOGIC_TASK_TIME = 0.5f;
	public const int LOGIN_TASK_COUNT = 4;
	public const float LOGIN_TASK_TIME = 0.5f;
	public const int IGNORE_NEW_LABELS_PLAYER_LEVEL = 5;
	public const int STATUS_REQUEST_RETRIES_COUNT = 2;
	public const string mPlayerPrefsFieldForLocalJSVersion = "LocalGameLogicVersionNumber";
	public const string mPlayerPrefsFieldForLocalJSHash = "LocalGameLogicVersionHash";
	/// <summary>
	/// The four STATUS_ values are distinct lowercase strings. Ordinary string equality is
	/// case-sensitive, so "OK" would not match STATUS_OK.
	/// </summary>
	public const string STATUS_OK = "ok";
	public const string STATUS_OFFER_UPDATE = "offer_update";
	public const string STATUS_FORCE_UPDATE = "force_update";
	public const string STATUS_MAINTENANCE = "maintenance";
	/// <summary>
	/// Equals KILLO squared (1024 × 1024). For example, 3145728 bytes divided by Megabytes gives
	/// 3.0.
	/// </summary>
	public const float Megabytes = 1048576f;
	/// <summary>
	/// Going by the names, these are seconds. The battle scene threshold (300) is five times the
	/// main scene one (60).
	/// </summary>
	public const int MAIN_SCENE_SECONDS_UNTIL_RELOAD = 60;
	public const int BATTLE_SCENE_SECONDS_UNTIL_RELOAD = 300;
	public const float PerfStatUpdateInterval = 60f;
	public const string BATTLE_SCENE_NAME = "Arena01";
	public const string MAIN_SCENE_NAME = "ngui";
	public const string UnhandledExceptionKey = "Unhandled Exception";
	public const string ArgumentOutOfRangeExceptionKey = "ArgumentOutOfRangeException";
	public const int MaxStars = 3;
	/// <summary>
	/// static readonly fixes only the array reference. Elements can still be overwritten, so
	/// NurseryTypes[0] = "x" compiles and changes what every reader sees. The four entries sit at
	/// indices 0 to 3.
	/// </summary>
	public static readonly string[] NurseryTypes = new string[]{
		"nursery",
		"advanced_nursery",
		"advanced_nursery_2",
		"advanced_nursery_3"
	};
	public const string BATTLE_MANAGER_VIEW_NAME = "DLFBattleManagerView";
	public const string LEAGUE_MANAGER_NAME = "DLFLeagueManager";
	public const float SWICH_ROOM_PROGRESS = 0.6f;
	public const float LEAGUE_UPDATE_PROGRESS = 0.9f;
	public const int MAX_RETRY_COUNT = 2;
	public const string BattleMusicTheme = "theme_battle";
	public const string MainMusicTheme = "theme_1_2";
	public const float Delay = 0.001f;
	public const int IncubatorId = 1;
	public const int DelayWakeLockAfterLoadingInSeconds = 3;
	public const int SleepTimeout = 300;
	public const string DefaultBundleVersion = "";
	public const string RootInternalBundles = "Bundles";
	public const string PathToInternalBundlesManifestFile = "Bundles/Resources";
	public const string BundleExtension = ".unity3d";
	public const double FirstHabitatNotifyDelay = 3600000.0;
	public const double ReferalTimer = 86400000.0;
	public const double SingleTypeTimer = 7200000.0;
	public const int MaxNotifications = 500;
	public const int GuildSearchCooldown = 1000;
	/// <summary>
	/// Five category names. "islands" and "eggs" also appear in IMMOVABLE_CATEGORIES, so one
	/// category can be in both arrays.
	/// </summary>
	public static readonly string[] MarketCategories = new string[]{
		"buildings",
		"eggs",
		"habitats",
		"decor",
		"islands"
	};
	public const string MainApplicationClassName = "com.unity3d.player.MainApplication";
	public const float UIMinFloat = 1E-07f;
	/// <summary>
	/// The smallest positive normal double under IEEE 754. It is far larger than double.Epsilon,
	/// which is the smallest subnormal value. Any nonzero magnitude below it is subnormal.
	/// </summary>
	public const double AltEpsilon = 2.2250738585072014E-308;
	public static readonly string[] IMMOVABLE_CATEGORIES = new string[]{
		"islands",
		"obstacles",
		"eggs"
	};
	public static readonly string[] IMMOVABLE_FILTERS = new string[]{
		"obstacles"
	};
	/// <summary>
	/// Stores Type objects, not names. List.Contains compares Type instances for equality, so a
	/// subclass of either definition is a different Type and would not be found.
	/// </summary>
	public static readonly List<Type> IMMOVABLE_BUILDING_TYPES = new List<Type> {
		typeof(BreedingPlaceDefinition),
		typeof(NurseryDefinition)
	};
	public const string FriendEffectId = "FriendMoneyEffect";
	public const string SEPARATOR = ";";
	public const string LAST_CATEGORY = "last_category";
	public const string SALE_CATEGORY = "market_sale";
	/// <summary>
	/// Equals string.Format(CATEGORY_NAME_TEMPLATE, "market", "eggs"). The same pattern with
	/// "market" and "sale" gives SALE_CATEGORY.
	/// </summary>
	public const string DEFAULT_CATEGORY = "market_eggs";
	public const string MigrationSourceIslandName = "a2_island2";
	public const string RestrictedIslandName = "a2_island1";
	/// <summary>
	/// Several of these tool strings have the same values as the shorter constants further down:
	/// Click, Buy, Sell, Upgrade, BuyEgg, Hatch, Place and DeferredItem. Comparisons across the two
	/// sets match only while both copies are changed together.
	/// </summary>
	public const string CLICK_TOOL = "click";
	public const string MOVE_TOOL = "move";
	public const string UPGRADE_TOOL = "upgrade";
	public const string SELL_TOOL = "sell";
	public const string BUY_TOOL = "buy";
	public const string PLACE_TOOL = "place";
	public const string HATCH_TOOL = "hatch";
	public const string QUEST_REWARD_TOOL = "quest_reward";
	public const string DEFERRED_ITEM_TOOL = "deferred_item";
	public const string BUY_EGG_TOOL = "buy_egg";
	public const string WEB_MOVE_TOOL = "web_move";
	public const string WEB_SELL_TOOL = "web_sell";
	public const string ROTATE_TOOL = "rotate";
	public const string ItemId = "item_id";
	public const string UserId = "user_id";
	public const string TypeId = "type_id";
	public const string CropId = "crop_id";
	public const string FriendId = "friend_id";
	public const string NurseryId = "nursery_id";
	public const string CanHelp = "can_help";
	/// <summary>
	/// Five regex patterns. They match single-quoted text, double-quoted text, bracketed text,
	/// parenthesized text, and numbers with an optional decimal part and f or F suffix, such as
	/// "12", "1.5f" or "3.". The .* parts are greedy. On the line a 'x' b 'y' the first pattern
	/// therefore matches from the first quote to the last, 'x' b 'y', not just 'x'.
	/// </summary>
	public static readonly List<string> REGEXES = new List<string>{
		"'.*'",
		"\".*\"",
		"\\[.*\\]",
		"\\(.*\\)",
		"[0-9]+\\.?[0-9]*f?F?"
	};
	public const string Click = "click";
	public const string Buy = "buy";
	public const string Sell = "sell";
	public const string Upgrade = "upgrade";
	public const string BuyEgg = "buy_egg";
	public const string Hatch = "hatch";
	public const string Place = "place";
	public const int DEFAULT_STATE = 2;
	public const int OBSTACLES_STATE = 0;
	/// <summary>
	/// The same string as the only entry of IMMOVABLE_FILTERS and one entry of
	/// IMMOVABLE_CATEGORIES.
	/// </summary>
	public const string OBSTACLE_FILTER = "obstacles";
	public const string EVOLUTION_TEMPLE = "evolution_temple";
	public const string DeferredItem = "deferred_item";
	public const string LAST_TUTOR_QUEST = "last_tutor_quest";
	public const string FIRST_TUTOR_QUEST = "first_tutor_quest";
	public const string BACK_BUTTON_ID = "BackButton";
	public const string BACK_BUTTON_BG_ID = "BackButtonBg";
	public const string CONTINUE_BUTTON_ID = "ContinueButton";
	public const string SKIP_BUTTON_ID = "SkipButton";
	public const string PERK_BUTTON_NAME = "SelectBtn";
	/// <summary>
	/// A format template with one placeholder. string.Format(PERK_BUTTON_TEMPLATE, 2) gives
	/// "Perk_2".
	/// </summary>
	public const string PERK_BUTTON_TEMPLATE = "Perk_{0}";
	public const string PLANT_BUTTON_ID = "PlantButton";
	public const int ARROW_BACKGROUND_HEIGHT = 38;
	public const int OCCUPIED_HEIGHT = 268;
	public const string COMPLETED_BUTTON_ID = "CompletedButton";
	public const string CONDITION_ELEMENT_NAME = "QuestConditionElement";
	/// <summary>
	/// Needs three format arguments. string.Format with ("a", 1, 2) gives "a_1_2", while passing
	/// only two arguments throws FormatException.
	/// </summary>
	public const string CONDITION_ELEMNT_ID_TEMPLATE = "{0}_{1}_{2}";
	public const int MAX_REWARD_ELEMENTS = 2;
	public const float SCROLL_SPEED = 10f;
	public const string MARKET_BUTTON_ID = "MarketButton";
	public const string LK_SPEEDUP_CROP = "speed_up_crop";
	public const string QUEST_BUTTON_ID = "QuestsButton";
	public const string ITEM_STORAGE_BUTTON_ID = "ItemStorage";
	public const int TIMER_INTERVAL = 500;
	public const string GIFT_TITLE = "gift_dialog_title";
	public const string GIFT_BUTTON_ID = "gift_dialog_button_ok";
	public const string INFO_DIALOG_TITLE = "place_to_storage_dialog_title";
	public const string INFO_DIALOG_MESSAGE = "place_to_storage_dialog_message";
	public const string RATE_US_TITLE = "rate_us_dialog_title";
	public const string RATE_US_MESSAGE_ID = "rate_us_dialog_message";
	public const string RATE_US_BUTTON_ID = "rate_us_dialog_ok_button";
	public const string RATE_US_PICTURE = "rate_us_picture_0";
	public const string FEED_BUTON_ID = "FeedButton";
	public const string MOVE_DRAOGN_ID = "MoveButton";
	public const string INFO_BUTTON_ID = "InfoButton";
	public const string BOOK_BUTTON_ID = "BookButton";
	public const string SELL_BUTTON_ID = "SellButton";
	/// <summary>
	/// Static but not const or readonly, so any code can reassign it. Code compiled against the
	/// const button IDs above keeps the old literals, but readers of this field see the change.
	/// </summary>
	public static string SETTINGS_BUTTON_ID = "SettingsButton";
	public const string NO_ARMOR_LABEL = "no_armor_label";
	public const string DRAGON_BOOK_BUTTON = "DragonBookButton";
	public class ItemBackGroundsKeys
	{
		public const string BG_ITEM_UNIQUE = "bg_item_unique";
		public const string BG_ITEM_RARE = "bg_item_rare";
		public const string BG_ITEM_SMALL = "bg_item_small";
		public const string BG_ITEM_PATTERN_UNIQUE = "bg_item_pattern_unique";
		public const string BG_ITEM_PATTERN_RARE = "bg_item_pattern_rare";
		public const string BG_ITEM_PATTERN = "bg_item_pattern";
	}
	public static class Styles
	{
		public static class LabelEffects
		{
			public static readonly UILabel.Effect DefaultTimeRangedTimerTextEffect = UILabel.Effect.Shadow;
			/// <summary>
			/// Has no initializer, so it holds the default value of UILabel.Effect, which is the
			/// member whose underlying value is 0.
			/// </summary>
			public static readonly UILabel.Effect CrossPromoTimerTextEffect;
		}
		
		public static class Colors
		{
			public static readonly Color DefaultTimeRangedTimerTextColor = Color.white;
			public static readonly Color CrossPromoTimerTextColor = Color.black;
			/// <summary>
			/// Unity Color components are floats from 0 to 1, not 0 to 255. The last argument, 1,
			/// is full opacity.
			/// </summary>
			public static readonly Color ScrollDefaultColor = new Color(1f, 0.93f, 0.698f, 1f);
			/// <summary>
			/// ToolHelper.HexToColor runs when Colors is first accessed. If it throws, the
			/// exception surfaces as TypeInitializationException, and every later access to Colors
			/// fails for the rest of the run.
			/// </summary>
			public static readonly Color PositiveMessageColor = ToolHelper.HexToColor("69bb73");
			public static readonly Color NegativeMessageColor = ToolHelper.HexToColor("b195c9");
		}
	}
	public const string BATCH_ERROR = "batch_error";
	public const string REPLACE_STRING = "?";
	public const string ErrorLineSeparator = "\n";
	public const int MaxUrlLength = 999;
	public const string AllocationFailKey = "Could not allocate memory";
	/// <summary>
	/// The three-argument Color constructor sets alpha to 1.
	/// </summary>
	public static readonly Color RareTypeNameColor = new Color(0.93f, 0.68f, 1f);
	public static readonly Color UniqueTypeNameColor = new Color(1f, 0.7f, 0.2f);
	public const string DEFAULT_CROSS_PROMO_BACKGROUND = "icon_cross_promo_bg";
	public const string DEFAULT_CROSS_PROMO_ICON = "icon_cross_promo";
	public const string DEFAULT_CROSS_PROMO_LAYOUT = "icon_gift_lent_yellow";
	public const string SCREEN_MAIN_TOURNAMENT_ICON = "icon_tournament";
	public const string SCREEN_MAIN_MAP_TOURNAMENT_ICON = "icon_mapxturnir";
	/// <summary>
	/// The same value as FreeGiftInterval, SEC_IN_DAY × 1000, stored as long.
	/// </summary>
	public const long MHelpInterval = 86400000L;
	/// <summary>
	/// REAL_BALANCE and REAL_BALANCE_ID hold the identical string, so either one matches the other
	/// in comparisons.
	/// </summary>
	public const string REAL_BALANCE = "real_balance";
	public const string REAL_BALANCE_ID = "real_balance";
	/// <summary>
	/// Formats a single argument as its string. string.Format(EMPTY_FORMATER, 5) gives "5", and
	/// extra arguments are ignored.
	/// </summary>
	public const string EMPTY_FORMATER = "{0}";
	/// <summary>
	/// The RGB components equal 14/255, 121/255 and 196/255. Alpha is 0, so the color is fully
	/// transparent when drawn with alpha blending.
	/// </summary>
	public static readonly Color PreviewBattleBackgroundColor = new Color(0.05490196f, 0.4745098f, 0.76862746f, 0f);
	public static class LocaleKeysDailyRewards
	{
		public const string RandomRewardHelperTitle = "random_reward_helper_title";
		public const string RandomRewardHelperDescription = "random_reward_helper_description";
	}
	
	/// <summary>
	/// Four distinct lowercase status strings, compared case-sensitively under ordinary string
	/// equality.
	/// </summary>
	public static class OfferStatus
	{
		public const string Created = "created";
		public const string Accepted = "accepted";
		public const string Done = "done";
		public const string Finished = "finished";
	}
	
	/// <summary>
	/// Joins two parts with an underscore, so ("market", "eggs") gives "market_eggs", the value of
	/// DEFAULT_CATEGORY.
	/// </summary>
	public const string CATEGORY_NAME_TEMPLATE = "{0}_{1}";
	public const string MARKET_CATEGORY_CELL_BUTTON_NAME = "MarketCategoryCellButton";
	public const string MARKET_CATEGORY_CELL_NAME = "MarketCategoryCell";
	public const string MARKET_ELEMENT_NAME = "MarketElement";
	public const string MARKET_DIALOG_ID = "DialogMarket";
	/// <summary>
	/// Both of these are reassignable statics, unlike the const icon names around them. A change
	/// made at runtime is seen by every later reader.
	/// </summary>
	public static string DEFAULT_TIME_RANGED_BUTTON_LAYOUT = "icon_gift_lent_red";
	public static string DEFAULT_TIME_RANGED_BUTTON_BACKGROUND = "button_action_clean";
	public const string DEFAULT_CLAW_EVENT_ICON = "icon_actions_clow";
	public const string WEB_DEFAULT_ISLAND_EVENT_ICON = "icon_gui_island";
	public const string WEB_DEFAULT_ISLAND_EVENT_LAYOUT = "bg_main_gui_time_counter";
	public const string DEFAULT_ISLAND_EVENT_ICON = "icon_island";
	public const string DEFAULT_ISLAND_EVENT_LAYOUT = "icon_gift_lent_blue";
	public const string DEFAULT_PACKS_EVENT_ICON = "icon_offers_0";
	public const string WEB_DEFAULT_PACKS_EVENT_ICON = "icon_offers_surprize_green";
	public const int MIN_BREED_LEVEL = 4;
	public const float mButtonOffset = -175f;
	public const float mButtonOffsetArmor = -280f;
	public const string mFakeFriendId = "1000";
	public const int MAX_ELEMENTS_COUNT = 3;
	/// <summary>
	/// The same string as ENERGY further down. Changing one without the other breaks any comparison
	/// between them.
	/// </summary>
	public const string ENERGY_KEY = "energy";
	public const string MAX_ENERGY_KEY = "max_energy";
	public const string LAST_ENERGY_UPDATE_TIME_KEY = "last_energy_update_time";
	public const long FreeGiftInterval = 86400000L;
	public const int RateUsLevel = 8;
	public const string MAGIC_LAB_TYPE_ID = "magic_lab";
	public const string ATTACKER_TAG = "FXRootAttack";
	public const string DEFENCER_TAG = "FXRootDamageTaken";
	public const float ReservedTimeToFinish = 0.5f;
	/// <summary>
	/// A mutable static, not a const. It starts at 0.5 each run, and any code can change it for all
	/// readers.
	/// </summary>
	public static float FadeSpeed = 0.5f;
	public const string GAME_BALANCE = "game_balance";
	public const string FOOD = "food";
	public const string ESSENCES = "essences";
	public const string ENERGY = "energy";
	public const string EXPERIENCE = "xp";
	public const string RESOURCES = "resources";
	public const string ITEM = "item";
	public const string ESSENCE = "essence";
	public const string BATTLE_POINTS = "battle_points";
	public const string BOOKS = "books";
	public const string RESOURCE_ORE = "resource_ore";
	public const string MATERIAL = "material";
	public const string RECEIVE_BUTTON_ID = "TakeButton";
	public const int MaxErrorsCount = 3;
	public const string DefaultItemBackgroundName = "properties_bar_award";
	public const string TitleColor = "0,74,95,255";
	public const string GIFT_SENDER_LEVEL = "sender_level";
	public const string REPOSITORY_SYMLINKS_CONFIG_PATH = "Assets/Editor/EditorSubmodule/OnLoadRepositoryPreparer/SymLinksConfig.json";
	public const string BUNDLES_PATH = "Assets/Bundles/";
	public const string BUNDLES_OPTIONS_FILE_PATH = "Assets/Resources/Content/bundle_options.json";
	public const string BUNDLE_LABEL = "Bundle";
	public const string UNSUFFICIENT_SPACE = "unsufficient_space";
	public const string ActiveStoryTypeId = "ActiveStoryTypeId";
	public const string RELOAD_APP_VERTICA_EVENT_NAME = "reload";
	public const string SELECT_DRAGONS_BUTTON = "dlf_select_dragons_for_battle";
	public const string CLOSE_BUTTON = "close";
	public const string HELPER_DRAGONS_CHOOSE_DESCRIPTION = "helper_dragons_choose_description";
	public const string HELPER_DRAGONS_CHOOSE_TITLE = "dlf_choose_dragons_to_team";
	public const string RENDER_TEXTURE_NAME = "DialogSelectDragonsTeamRenderTexture";
	public const int MaxTeamSlots = 3;
	public const string UWPProductId = "YOUR_UWP_PRODUCT_ID";
	public const string SPRITENAME_TAB = "inset_0";
	public const string SPRITENAME_TAB_SELECTED = "inset_1";
	public const string SPRITENAME_BTN_GREEN = "button_green";
	public const string SPRITENAME_BTN_ORANGE = "button_orange";
	public const string SPRITENAME_RFLCT_ORANGE = "button_reflection_orange";
	public const string SPRITENAME_RFLCT_GREEN = "button_reflection_green";
	public const string RandomEggDragonsDescription = "random_egg_dragons_description";
	/// <summary>
	/// An int, so integer division by it truncates. For example, 100 / MapCellSize is 2, not 2.5.
	/// </summary>
	public const int MapCellSize = 40;
}
