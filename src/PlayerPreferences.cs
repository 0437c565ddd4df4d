// Typed player preferences: each value is stored under its own key in
// PlayerPrefs (a file under persistentDataPath), so it survives a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public static partial class PlayerPreferences
{
    /// <summary>
    /// Upper bound on the names kept by SaveRecentGui; the oldest entries are dropped first.
    /// </summary>
    private const int RECENT_GUI_COUNT = 10;
    internal const string RECENT_GUI = "recent_gui";
    /// <summary>
    /// IAP_INFOS and IAP_INFOS_IOS each hold a JSON array of strings, and GetIapInfos reads both.
    /// </summary>
    private const string IAP_INFOS = "iap_infos";
    private const string IAP_INFOS_IOS = "iap_infos_ios";
    internal const string SEEN_BANNERS = "seen_banners";
    /// <summary>
    /// Stored as 1 or 0. When the key is absent, GetRateUsShownValue reads -1.
    /// </summary>
    private const string RATE_US_SHOWN = "rate_us_shown";

    // Set at start from ApplicationPausedBeforeExit, before this run overwrites it.
    public static bool ApplicationPausedBeforeExitCached { get; set; }

    /// <summary>
    /// Bools are stored as ints 1 and 0. Any nonzero value reads true, and an absent key gives
    /// defaultValue.
    /// </summary>
    private static bool GetBool(string key, bool defaultValue = false)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    }

    private static void SetBool(string key, bool value)
    {
        // Every setter calls PlayerPrefs.Save right away, so a value set just before a crash or
        // kill is kept, at the cost of writing all preferences out on each set.
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        PlayerPrefs.Save();
    }

    private static string GetString(string key, string defaultValue)
    {
        // The HasKey check lets callers choose a default. The plain getters below call
        // PlayerPrefs.GetString directly and get an empty string when the key is unset.
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultValue;
    }

    private static void SetString(string key, string value)
    {
        // A null value is stored as an empty string, so these string getters never return null
        // after a set.
        PlayerPrefs.SetString(key, value ?? string.Empty);
        PlayerPrefs.Save();
    }

    private static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static bool ReadyToSendUncaughtException { get { return GetBool("ready_to_send_uncaught_exception"); } set { SetBool("ready_to_send_uncaught_exception", value); } }
    public static bool PlayerDontWantToAuthenticateInGC { get { return GetBool("dont_want_gc_auth"); } set { SetBool("dont_want_gc_auth", value); } }
    /// <summary>
    /// Defaults to true when never set, like show_armor and app_started_first_time; the other flags
    /// default to false.
    /// </summary>
    public static bool BuyConfirmation { get { return GetBool("buy_confirmation", true); } set { SetBool("buy_confirmation", value); } }
    public static bool ApplicationPausedBeforeExit { get { return GetBool("app_paused_before_exit"); } set { SetBool("app_paused_before_exit", value); } }
    public static bool ReceivedMemoryWarning { get { return GetBool("received_memory_warning"); } set { SetBool("received_memory_warning", value); } }
    public static bool WasAuthenticatedBeforePause { get { return GetBool("was_authenticated_before_pause"); } set { SetBool("was_authenticated_before_pause", value); } }
    public static bool RateUsLater { get { return GetBool("rate_us_later"); } set { SetBool("rate_us_later", value); } }
    public static bool ShowArmor { get { return GetBool("show_armor", true); } set { SetBool("show_armor", value); } }
    public static bool UseHeadTracking { get { return GetBool("use_head_tracking"); } set { SetBool("use_head_tracking", value); } }
    public static bool IsLowDevice { get { return GetBool("is_low_device"); } set { SetBool("is_low_device", value); } }
    public static bool IsAppStartedFirstTime { get { return GetBool("app_started_first_time", true); } set { SetBool("app_started_first_time", value); } }
    public static bool FriendWasVisited { get { return GetBool("friend_was_visited"); } set { SetBool("friend_was_visited", value); } }

    public static bool UncaughtExceptionUnityFlag { get { return GetBool("uncaught_unity_flag"); } set { SetBool("uncaught_unity_flag", value); } }
    public static string UncaughtExceptionUnityReason { get { return PlayerPrefs.GetString("uncaught_unity_reason"); } set { SetString("uncaught_unity_reason", value); } }
    public static string UncaughtExceptionUnityTrace { get { return PlayerPrefs.GetString("uncaught_unity_trace"); } set { SetString("uncaught_unity_trace", value); } }
    public static bool UncaughtExceptionIosFlag { get { return GetBool("uncaught_ios_flag"); } set { SetBool("uncaught_ios_flag", value); } }
    public static string UncaughtExceptionIosReason { get { return PlayerPrefs.GetString("uncaught_ios_reason"); } set { SetString("uncaught_ios_reason", value); } }
    public static string UncaughtExceptionIosTrace { get { return PlayerPrefs.GetString("uncaught_ios_trace"); } set { SetString("uncaught_ios_trace", value); } }
    public static bool UncaughtExceptionAndroidFlag { get { return GetBool("uncaught_android_flag"); } set { SetBool("uncaught_android_flag", value); } }
    public static string UncaughtExceptionAndroidReason { get { return PlayerPrefs.GetString("uncaught_android_reason"); } set { SetString("uncaught_android_reason", value); } }
    public static string UncaughtExceptionAndroidTrace { get { return PlayerPrefs.GetString("uncaught_android_trace"); } set { SetString("uncaught_android_trace", value); } }

    public static bool CrashedWithUncaughtException
    {
        // True when any platform's crash flag is set; each flag is read from PlayerPrefs on every
        // access.
        get { return UncaughtExceptionUnityFlag || UncaughtExceptionIosFlag || UncaughtExceptionAndroidFlag; }
    }

    public static int CrashWithUnhandledExceptionFlag { get { return PlayerPrefs.GetInt("crash_with_unhandled_exception", 0); } set { SetInt("crash_with_unhandled_exception", value); } }
    public static string CrashBuildNumber { get { return PlayerPrefs.GetString("crash_build_number"); } set { SetString("crash_build_number", value); } }
    public static string LastPerformaceInfo { get { return PlayerPrefs.GetString("last_performance_info"); } set { SetString("last_performance_info", value); } }

    public static string SqSessionId
    {
        get { return PlayerPrefs.HasKey("sq_session_id") ? PlayerPrefs.GetString("sq_session_id") : null; }
        set
        {
            // Null deletes the key, so the getter returns null again instead of an empty string.
            if (value == null)
                DeleteKey("sq_session_id");
            else
                SetString("sq_session_id", value);
        }
    }

    public static string PushNotificationsToken { get { return PlayerPrefs.GetString("push_notifications_token"); } set { SetString("push_notifications_token", value); } }
    public static string LastSocialId { get { return PlayerPrefs.GetString("last_social_id"); } set { SetString("last_social_id", value); } }
    public static string Locale { get { return PlayerPrefs.GetString("locale"); } set { SetString("locale", value); } }
    public static int DragonsCount { get { return PlayerPrefs.GetInt("dragons_count", 0); } set { SetInt("dragons_count", value); } }

    /// <summary>
    /// The setter writes 1 or 0, so after any set GetRateUsShownValue no longer returns -1. The
    /// getter treats both -1 and 0 as false.
    /// </summary>
    public static bool RateUsShown { get { return GetRateUsShownValue() == 1; } set { SetInt(RATE_US_SHOWN, value ? 1 : 0); } }
    public static int DaysIntervalForRateUs { get { return PlayerPrefs.GetInt("days_interval_for_rate_us", 3); } set { SetInt("days_interval_for_rate_us", value); } }
    public static int DaysCountForRateUsDialog { get { return PlayerPrefs.GetInt("days_count_for_rate_us", 3); } set { SetInt("days_count_for_rate_us", value); } }
    /// <summary>Unix seconds from which the rate-us prompt may show again.</summary>
    public static int DateForRateUsDialog { get { return PlayerPrefs.GetInt("date_for_rate_us", 0); } set { SetInt("date_for_rate_us", value); } }
    public static string LastRateUsDialogShowDate { get { return PlayerPrefs.GetString("last_rate_us_show_date"); } set { SetString("last_rate_us_show_date", value); } }

    /// <summary>"first" on a device that has not finished its first start, otherwise "returning".</summary>
    public static string AppFirstStart
    {
        get { return IsAppStartedFirstTime ? "first" : "returning"; }
    }

    /// <summary>-1 when the rate-us dialog was never answered, else 1 (shown) or 0.</summary>
    public static int GetRateUsShownValue()
    {
        return PlayerPrefs.GetInt(RATE_US_SHOWN, -1);
    }

    /// <summary>True once RateUsLater was chosen and DaysCountForRateUsDialog days have passed since.</summary>
    public static bool ShouldShowLateRateUsDialog()
    {
        DateTime last;
        // False when the dialog was not deferred or the stored date does not parse. Only dates are
        // compared: last shown on the 10th with a count of 3 gives true from the 13th, whatever
        // the time of day.
        if (!RateUsLater || !DateTime.TryParse(LastRateUsDialogShowDate, out last))
            return false;
        return (DateTime.Now.Date - last.Date).TotalDays >= DaysCountForRateUsDialog;
    }

    public static void SetPreference(string key, string value)
    {
        SetString(key, value);
    }

    public static void SetPreference(string key, int value)
    {
        SetInt(key, value);
    }

    public static bool HasPreferenceValue(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.Save();
    }

    /// <summary>True when the news banners were already seen; the first call marks them seen.</summary>
    public static bool HasSeenBanners()
    {
        // Because the flag is read and then set, this returns false on the first call and true on
        // every later one.
        bool seen = GetBool(SEEN_BANNERS);
        if (!seen)
            SetBool(SEEN_BANNERS, true);
        return seen;
    }

    public static void SaveRecentGui(string prefabName)
    {
        // A stored JSON null gives an empty list. For example, with 10 names stored, adding an
        // eleventh makes 11, and RemoveRange(0, 1) drops the oldest.
        List<string> recent = JsonConvert.DeserializeObject<List<string>>(GetRecentGui()) ?? new List<string>();
        recent.Add(prefabName);
        if (recent.Count > RECENT_GUI_COUNT)
            recent.RemoveRange(0, recent.Count - RECENT_GUI_COUNT);
        SetString(RECENT_GUI, JsonConvert.SerializeObject(recent));
    }

    /// <summary>The last opened GUI prefab names as a JSON array, oldest first.</summary>
    public static string GetRecentGui()
    {
        return GetString(RECENT_GUI, "[]");
    }

    /// <summary>
    /// Same as GetRecentGui.
    /// </summary>
    public static string GetRecentGUI()
    {
        return GetRecentGui();
    }

    public static void ClearRecentGui()
    {
        DeleteKey(RECENT_GUI);
    }

    /// <summary>
    /// Same as ClearRecentGui.
    /// </summary>
    public static void ClearRecentGUI()
    {
        ClearRecentGui();
    }

    public static string GetPrefsSizeInfo()
    {
        // Reports the lengths of the largest stored strings; the invariant culture keeps the
        // numbers in the same format on every device locale.
        return string.Format(CultureInfo.InvariantCulture, "recent gui: {0} chars, iap infos: {1}/{2} chars, performance info: {3} chars",
            GetRecentGui().Length, PlayerPrefs.GetString(IAP_INFOS).Length, PlayerPrefs.GetString(IAP_INFOS_IOS).Length,
            LastPerformaceInfo.Length);
    }

    /// <summary>Stored purchases not yet accepted by the server (one receipt per entry).</summary>
    public static IEnumerable<string> GetIapInfos()
    {
        // The Android-key list comes first and the iOS one second. ToList copies the result, so
        // removing entries while iterating it does not change the sequence.
        return ReadList(IAP_INFOS).Concat(ReadList(IAP_INFOS_IOS)).ToList();
    }

    public static void RemoveIapInfo(string data, IServiceContainer container)
    {
        RemoveFromList(IAP_INFOS, data);
    }

    public static void RemoveIapInfoIOS(string data, IServiceContainer container)
    {
        RemoveFromList(IAP_INFOS_IOS, data);
    }

    private static List<string> ReadList(string key)
    {
        // A missing key reads as an empty JSON array, and a stored JSON null gives an empty list.
        return JsonConvert.DeserializeObject<List<string>>(GetString(key, "[]")) ?? new List<string>();
    }

    private static void RemoveFromList(string key, string value)
    {
        List<string> list = ReadList(key);
        // Written back only when the value was found. List.Remove drops only the first equal
        // entry, so each duplicate needs its own call.
        if (list.Remove(value))
            SetString(key, JsonConvert.SerializeObject(list));
    }

    /// <summary>Preferences raise no events here, so there is no handler to drop.</summary>
    public static void ClearAllEventsHandler()
    {
    }
}
