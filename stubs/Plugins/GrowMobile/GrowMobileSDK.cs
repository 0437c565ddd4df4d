// Stand-in for the GrowMobile SDK: reported actions are written to the log, nothing is sent.
using UnityEngine;

public class GrowMobileSDK
{
    public static void reportAction(string action, string value)
    {
        Debug.Log("GrowMobile: action " + action + (string.IsNullOrEmpty(value) ? string.Empty : " " + value));
    }
}
