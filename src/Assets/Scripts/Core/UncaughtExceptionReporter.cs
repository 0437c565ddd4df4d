/*
 * Reads crash markers saved in PlayerPreferences and turns them into error events through
 * UserEventLog. TryLogCrashReport works as a two-step handshake: a call that finds crash info
 * while ReadyToSendUncaughtException is false only sets that flag, and the next call does the
 * sending. When it sends, it reports the first set exception record in the order Unity, iOS,
 * Android. It also reports a memory crash if a memory warning was stored, or a generic no-pause
 * crash when neither applies, then clears every stored flag. Initialize and SaveLog supply the
 * recent-GUI trail and the last log line that exception events carry as context.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Assets.Scripts.Core
{
    public static class UncaughtExceptionReporter
    {
        /// <summary>
        /// Holds the message from the most recent SaveLog call and goes into the "Last logs" part
        /// of an exception event. It stays null until SaveLog runs, and string.Format then prints
        /// nothing for it.
        /// </summary>
        private static string _lastLogStr;
        /// <summary>
        /// Holds the recent-GUI value that Initialize read before clearing the stored copy.
        /// Initialize therefore has to run before anything records new GUI activity, or this value
        /// loses the earlier trail.
        /// </summary>
        private static string _recentGuiCached;

        /// <summary>
        /// Both spellings are needed because a piece containing "Reason :" does not contain
        /// "Reason:".
        /// </summary>
        private static readonly List<string> IosUncaughtExceptionTraceWords = new List<string> { "Reason:", "Reason :" };

        /// <summary>
        /// Marks where the cause starts in an Android trace; the characters after it become the
        /// event name.
        /// </summary>
        private const string AndroidUncaughtExceptionTraceWords = "Caused by: ";

        /// <summary>
        /// True when any platform's exception flag is set, or when the cached pause-before-exit
        /// flag is false, meaning the stored state has no pause recorded before exit.
        /// </summary>
        public static bool HasCrashInfo
        {
            get { return CrashedWithUncaught || !PlayerPreferences.ApplicationPausedBeforeExitCached; }
        }

        private static bool CrashedWithUncaught
        {
            get
            {
                return PlayerPreferences.UncaughtExceptionUnityFlag
                       || PlayerPreferences.UncaughtExceptionAndroidFlag
                       || PlayerPreferences.UncaughtExceptionIosFlag;
            }
        }

        public static void Initialize()
        {
            _recentGuiCached = PlayerPreferences.GetRecentGui();
            PlayerPreferences.ClearRecentGui();
        }

        public static void SaveLog(string message)
        {
            _lastLogStr = message;
        }

        /// <summary>
        /// Example: a crash flag is set and ReadyToSendUncaughtException is false, so the first
        /// call logs the performance info and arms the flag. The next call finds the flag true,
        /// sends the events and clears everything, so the same crash is not sent a third time.
        /// </summary>
        public static void TryLogCrashReport()
        {
            if (HasCrashInfo)
            {
                DebugLogs.D.Log(LogTag.Common, "Last Performace Info:" + PlayerPreferences.LastPerformaceInfo);

                if (PlayerPreferences.ReadyToSendUncaughtException)
                {
                    DebugLogs.D.Log(LogTag.Common, "PlayerPreferences.ReadyToSendUncaughtException: true");

                    // The two calls sit in separate statements so that both always run: a stored
                    // memory warning is reported even when an exception event was already sent.
                    var logged = TryLogUncaughtException();
                    var loggedPossibleMemoryCrash = TryLogPossibleMemoryCrash();

                    if (!logged && !loggedPossibleMemoryCrash)
                    {
                        LogUnknownCrash();
                    }

                    // Clearing happens only after sending, because the senders read the reason and
                    // trace fields that this wipes.
                    ResetExceptionFlags();
                    PlayerPreferences.ReadyToSendUncaughtException = false;
                }
                else
                {
                    DebugLogs.D.Log(LogTag.Common, "PlayerPreferences.ReadyToSendUncaughtException: false");
                    PlayerPreferences.ReadyToSendUncaughtException = true;
                }
            }
        }

        /// <summary>
        /// Disarms any pending send and stores the build number that every later crash event is
        /// tagged with.
        /// </summary>
        public static void ResetReporter(string buildNumber)
        {
            PlayerPreferences.ReadyToSendUncaughtException = false;
            PlayerPreferences.CrashBuildNumber = buildNumber;
        }

        private static bool TryLogPossibleMemoryCrash()
        {
            if (PlayerPreferences.ReceivedMemoryWarning)
            {
                DebugLogs.D.Log(LogTag.Common, "Sending Possible crash by memory event");
                LogCrash("PossibleMemoryCrash");
                return true;
            }

            return false;
        }

        private static void LogUnknownCrash()
        {
            DebugLogs.D.Log(LogTag.Common, "Sending no pause crash");
            LogCrash("NoPauseCrash");
        }

        /// <summary>
        /// The || chain short-circuits, so at most one exception event goes out, with Unity taking
        /// priority over iOS and iOS over Android.
        /// </summary>
        public static bool TryLogUncaughtException()
        {
            return CheckUnityUncaughtException() || CheckIosUncaughtException() || CheckAndroidUncaughtException();
        }

        private static bool CheckUnityUncaughtException()
        {
            if (PlayerPreferences.UncaughtExceptionUnityFlag)
            {
                var reason = PlayerPreferences.UncaughtExceptionUnityReason;
                var trace = PlayerPreferences.UncaughtExceptionUnityTrace;

                LogUncaughtException("Unity Uncaught Exception", reason, trace);
                return true;
            }

            return false;
        }

        private static bool CheckIosUncaughtException()
        {
            if (PlayerPreferences.UncaughtExceptionIosFlag)
            {
                var reason = PlayerPreferences.UncaughtExceptionIosReason;
                var trace = PlayerPreferences.UncaughtExceptionIosTrace;

                // The event name comes from the trace through GetGroupIosUncaughtException, so
                // crashes with the same reason text share a name.
                LogUncaughtException(GetGroupIosUncaughtException(trace), reason, trace);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Splits the trace on newlines and on periods (which removes the periods), then skips
        /// pieces until one contains a reason marker. It appends that piece with the marker
        /// removed, and keeps appending following pieces until one contains a colon. Example:
        /// "Reason: Foo bar.baz\nThread 0: x" gives the pieces "Reason: Foo bar", "baz" and "Thread
        /// 0: x", and the result is "Crash:  Foo barbaz". With no marker found, the result is just
        /// "Crash: ".
        /// </summary>
        private static string GetGroupIosUncaughtException(string trace)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("Crash: ");

            var splitters = new[]{Environment.NewLine, "."};
            var reasonDetailedLines = trace.Split(splitters, StringSplitOptions.None);
            var searchReasonWordsFlag = true;

            foreach (var reasonDetailedLine in reasonDetailedLines)
            {
                if (searchReasonWordsFlag)
                {
                    foreach (var reasonWord in IosUncaughtExceptionTraceWords)
                    {
                        if (reasonDetailedLine.Contains(reasonWord))
                        {
                            stringBuilder.Append(reasonDetailedLine.Replace(reasonWord, string.Empty));
                            searchReasonWordsFlag = false;
                            break;
                        }
                    }

                    // The piece that holds the marker, and every piece before it, only goes
                    // through the marker search; the code below runs only once the search flag is
                    // cleared.
                    continue;
                }

                if (reasonDetailedLine.Contains(":"))
                    break;

                stringBuilder.Append(reasonDetailedLine);
            }

            var group = stringBuilder.ToString();
            // The cap of 32 characters includes the seven-character "Crash: " prefix.
            return group.Substring(0, Math.Min(32, group.Length));
        }

        private static bool CheckAndroidUncaughtException()
        {
            if (PlayerPreferences.UncaughtExceptionAndroidFlag)
            {
                var reason = PlayerPreferences.UncaughtExceptionAndroidReason;
                var trace = PlayerPreferences.UncaughtExceptionAndroidTrace;

                LogUncaughtException(GetGroupAndroidUncaughtException(trace), reason, trace);
                return true;
            }

            return false;
        }

        private static string GetGroupAndroidUncaughtException(string trace)
        {
            // The start index points just past "Caused by: " and is capped at the trace length so
            // Substring cannot start past the end. When the marker is absent, IndexOf gives -1, so
            // the start becomes 10, or the trace length if the trace is shorter.
            var causedByIndex = Math.Min(trace.IndexOf(AndroidUncaughtExceptionTraceWords) + AndroidUncaughtExceptionTraceWords.Length, trace.Length);
            // Takes at most 25 characters. Example: "...Caused by: java.lang.NullPointerException:
            // x" gives "Crash: java.lang.NullPointerExce".
            return "Crash: " + trace.Substring(causedByIndex, Math.Min(25, trace.Length - causedByIndex));
        }

        /// <summary>
        /// Wipes the memory warning, both pause markers, the send flag, and each platform's flag,
        /// reason and trace, so the next run starts with no stored crash.
        /// </summary>
        private static void ResetExceptionFlags()
        {
            PlayerPreferences.ReceivedMemoryWarning = false;
            PlayerPreferences.ReadyToSendUncaughtException = false;
            PlayerPreferences.ApplicationPausedBeforeExit = false;
            PlayerPreferences.ApplicationPausedBeforeExitCached = false;

            PlayerPreferences.UncaughtExceptionUnityFlag = false;
            PlayerPreferences.UncaughtExceptionUnityReason = string.Empty;
            PlayerPreferences.UncaughtExceptionUnityTrace = string.Empty;

            PlayerPreferences.UncaughtExceptionIosFlag = false;
            PlayerPreferences.UncaughtExceptionIosReason = string.Empty;
            PlayerPreferences.UncaughtExceptionIosTrace = string.Empty;

            PlayerPreferences.UncaughtExceptionAndroidFlag = false;
            PlayerPreferences.UncaughtExceptionAndroidReason = string.Empty;
            PlayerPreferences.UncaughtExceptionAndroidTrace = string.Empty;
        }

        private static void LogUncaughtException(string error, string reason, string trace)
        {
            // A missing reason or trace only adds a warning log; the event is still sent, with
            // "empty" in place of the missing text.
            if (string.IsNullOrEmpty(reason) || string.IsNullOrEmpty(trace))
            {
                DebugLogs.D.Log(LogTag.Common, "UncaughtException was logged without reason or stack trace!");
            }

            DebugLogs.D.Log(LogTag.Common, string.Format("Sending {0} crash event", error));

            var traceWords = string.IsNullOrEmpty(trace) ? "empty" : trace;
            var reasonWords = string.IsNullOrEmpty(reason) ? "empty" : reason;
            var logWords = string.Format("Last activity : {0}\nLast logs :\n{1}"
                                        , _recentGuiCached
                                        , _lastLogStr);

            // The event carries the build number, the error text as its name, the reason-and-trace
            // text, and the cached GUI trail plus last log as extra context.
            var reasonWithTrace = string.Format("Reason : \n{0}\nTrace : \n{1}", reasonWords, traceWords);
            UserEventLog.LogEvent(UserEventType.error, PlayerPreferences.CrashBuildNumber, null
                                 , error
                                 , reasonWithTrace
                                 , logWords);
        }

        /// <summary>
        /// Sends a bare error event with only the build number and the name, without reason, trace
        /// or context.
        /// </summary>
        private static void LogCrash(string errorName)
        {
            UserEventLog.LogEvent(UserEventType.error, PlayerPreferences.CrashBuildNumber, null, errorName);
        }

        /// <summary>
        /// Maps the runtime platform to a label: Android, iPhone player, and "Unity" for every
        /// other platform.
        /// </summary>
        private static string GetPlatformText()
        {
            var platformText = string.Empty;
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    platformText = "Android";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    platformText = "iOS";
                    break;
                default:
                    platformText = "Unity";
                    break;
            }
            return platformText;
        }
    }
}
