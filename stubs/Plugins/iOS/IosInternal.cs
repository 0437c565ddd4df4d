// Stand-in for the game's iOS native plug-in (Game Center and the mail composer, reached through
// DllImport "__Internal" on a device). This machine has no iOS device: Game Center is never signed
// in, and the mail composer and the Game Center page are not shown.
using System;
using UnityEngine;

public static class IosInternal
{
    public static void _resetAchievements()
    {
        Debug.Log("IosInternal: no Game Center player, no achievements to reset");
    }

    public static void _openDragonLandsPage()
    {
        Debug.Log("IosInternal: no Game Center page on this machine");
    }

    public static void _sendSupportLetterWithAttachment(string message, string subject, string targetEmail, string attachmentPath)
    {
        Debug.Log("IosInternal: no mail composer; letter to " + targetEmail + " with " + attachmentPath + " not sent");
    }

    public static void _crashWithUncaughtException()
    {
        throw new InvalidOperationException("IosInternal: uncaught exception asked for");
    }
}
