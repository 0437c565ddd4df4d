/*
 * Builds a five-entry array literal of player stats and pushes it to the current Android
 * activity's getAndUpdateBaselineWidget method, or tells that method to clear the widget. The
 * stats are real balance, game balance, food, level and energy. SetWidget reads them from
 * Locator.Player, and each entry pairs a localized label with the raw value and an icon path. Both
 * methods reach the activity through UnityPlayer.currentActivity via Unity's Java bridge.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class AmazonHeroWidgetService
{
    public static void SetWidget(Dictionary<string, string> _widgetInfo)
    {
        string result = "[";
        // With no player, no stats exist, so the method returns before touching the activity and
        // the widget keeps its previous content.
        if (Locator.Player == null)
        {
            return;
        }

        // Each entry holds the formatted label in name, the bare number in time, and an icon path
        // in icon.
        result += "{name:'" + string.Format(Locale.Instance.GetString("dlf_tournament_reward_real_hint_web"), Locator.Player.RealBalance) + "',time:'" + Locator.Player.RealBalance + "',icon:'http://static.gamestudio.example/cdn/magic_zoo/assets/android/donate.1.png'},";
        result += "{name:'" + string.Format(Locale.Instance.GetString("dlf_tournament_reward_gold_hint_web"), Locator.Player.GameBalance) + "',time:'" + Locator.Player.GameBalance + "',icon:'http://static.gamestudio.example/cdn/magic_zoo/assets/android/money.1.png'},";
        result += "{name:'" + string.Format(Locale.Instance.GetString("dlf_tournament_reward_food_hint_web"), Locator.Player.Food) + "',time:'" + Locator.Player.Food + "',icon:'http://static.gamestudio.example/cdn/magic_zoo/assets/android/food.1.png'},";
        // Level has no format string, so its label is joined with ": " and the number instead.
        result += "{name:'" + Locale.Instance.GetString("level_up_level_lable") + ": " + Locator.Player.Level + "',time:'" + Locator.Player.Level + "',icon:'http://static.gamestudio.example/cdn/magic_zoo/assets/android/level.1.png'},";
        // This last entry has no trailing comma, so the closing bracket on the next line yields a
        // well-formed list.
        result += "{name:'" + string.Format(Locale.Instance.GetString("dlf_tournament_reward_energy_hint_web"), Locator.Player.EnergyModel.Energy) + "',time:'" + Locator.Player.EnergyModel.Energy + "',icon:'http://static.gamestudio.example/cdn/magic_zoo/assets/android/fight.1.png'}";

        result += "]";
        Debug.LogWarning("FILL HERO");
        Debug.LogWarning(result);
        AndroidJavaClass classUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = classUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        if(activity == null)
        {
            return;
        }

        // The false flag marks a content update, as opposed to the true flag that ClearWidget
        // passes.
        activity.Call("getAndUpdateBaselineWidget", false, result);
        activity.Dispose();
        classUnityPlayer.Dispose();
    }

    public static void ClearWidget()
    {
        Debug.LogWarning("Clear widget");
        AndroidJavaClass classUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = classUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // The true flag with an empty payload asks the activity to clear the widget.
        activity.Call("getAndUpdateBaselineWidget", true, string.Empty);
        activity.Dispose();
        classUnityPlayer.Dispose();
    }
}
