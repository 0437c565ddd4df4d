// Typed player preferences: the pieces tied to the config and the social
// user (a world reset and the per-user claw preference).
using Newtonsoft.Json;
using UnityEngine;

public static partial class PlayerPreferences
{
    /// <summary>A new world starts: drops what belonged to the previous one.</summary>
    public static void Reset(IConfig config)
    {
        foreach (string key in new[] { "sq_session_id", "dragons_count", "friend_was_visited", SEEN_BANNERS, RECENT_GUI })
            PlayerPrefs.DeleteKey(key);
        PlayerPrefs.Save();
    }

    public static ClawPreference GetClawPreference(ISocialUser user)
    {
        string key = "claw_preference_" + user.SocialLinkId;
        string json = PlayerPrefs.GetString(key);
        ClawPreference preference = string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<ClawPreference>(json);
        if (preference == null)
            preference = new ClawPreference();
        preference.SetKey(key);
        return preference;
    }
}
