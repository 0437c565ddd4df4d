/*
 * Collects log entries and watched values for an in-editor console. The public Log* methods and
 * the UnityLog hook build CustomLoggerLog entries and pass them to PrintLog. PrintLog creates a
 * single ProducerConsumerQueue on first use and enqueues into it. That queue's background thread
 * moves entries into the consoleLogs list read through ConsoleLogs and, when the file flag is on,
 * appends them to a tab-separated text file. The Watch overloads keep a name-keyed Watcher table
 * so a value edited in the console replaces the caller's value once, while Send, CheckAnswer and
 * POST share a static retry counter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;

using System.IO;
using System.Net;
using System.Text;

public class CustomLogger
{
    /// <summary>
    /// When false, SendFilteredLogsToServer returns at once for every batch the worker hands it.
    /// </summary>
    private static readonly bool IS_SEND_LOGS_TO_SERVER = false;
    /// <summary>
    /// Gates both the file setup in the queue constructor and every per-entry file write in DoWork.
    /// </summary>
    private static readonly bool IS_PRINT_LOGS_IN_LOGS_FILE = false;
    
    /// <summary>
    /// Appended to Application.dataPath in PrintLog to form the editor log folder; the file name is
    /// concatenated after it with no extra separator.
    /// </summary>
    private const string LOGS_PATCH = "/Scripts/CustomLogger/";
    private const string LOGS_FILE_NAME = "Logs.dl";
	
    /// <summary>
    /// PrintLogInConsole empties the list once it holds more than this many entries, so the list
    /// never exceeds 5001.
    /// </summary>
    private const int MAX_LOGS_IN_CONSOLE = 5000;
    private const int MAX_FILE_SIZE = 10;

    /// <summary>
    /// Created on the first PrintLog call and kept for the rest of the run; OnNeedDispose disposes
    /// it but leaves the reference set.
    /// </summary>
    private static IProducerConsumerQueue tasksQueue = null;
    /// <summary>
    /// Keyed by watcher name; UpdateWatcher adds each new name once and never removes entries.
    /// </summary>
    private static Dictionary<string, Watcher> watchers = new Dictionary<string, Watcher>();
    /// <summary>
    /// Shared retry counter: SendLogsToServer resets it to 0, and CheckAnswer raises it on each
    /// rejected reply and stops resending once it reaches maxAttempts.
    /// </summary>
    private static int attempts = 0;
    private const int maxAttempts = 5;


    private const string logServer = "";

    /// <summary>
    /// One log entry, kept in the console list and written as one row of the log file.
    /// </summary>
    public class CustomLoggerLog
    {
        public CustomLogType type;
        public bool isUnityLog;
        public string tag;
        public string message ;
        public string stackTrace;
        public string localTime;
        public string serverTime;


        public CustomLoggerLog()
        {


        }

        public CustomLoggerLog(CustomLogType _type, bool _isUnityLog, string _tag, string _message, string _stackTrace, string _localTime, string _serverTime)
        {
            type = _type;
            isUnityLog = _isUnityLog;
            tag = _tag;
            message = _message;
            stackTrace = _stackTrace;
            localTime = _localTime;
            serverTime = _serverTime;
        }

        /// <summary>
        /// PrintLog uses this constructor; with no separate server time, serverTime repeats the
        /// local timestamp so the file's server-time column is still filled.
        /// </summary>
        public CustomLoggerLog(CustomLogType _type, bool _isUnityLog, string _tag, string _message, string _stackTrace, string _localTime)
        {
            type = _type;
            isUnityLog = _isUnityLog;
            tag = _tag;
            message = _message;
            stackTrace = _stackTrace;
            localTime = _localTime;
            serverTime = _localTime;
        }
    }

    /// <summary>
    /// Single-consumer queue: any thread may call EnqueueTask, while one background thread drains
    /// entries in batches. A null entry is the stop signal sent by Dispose.
    /// </summary>
    private class ProducerConsumerQueue : IProducerConsumerQueue
    {
        private Thread worker;
        /// <summary>
        /// Auto-reset, so each Set releases one WaitOne. It is set after every enqueue, so a Set
        /// that arrives while the worker is busy makes the next WaitOne return at once and no entry
        /// is left waiting unseen.
        /// </summary>
        private EventWaitHandle wh = new AutoResetEvent(false);
        /// <summary>
        /// Guards incomeTasks and consoleLogs, which both threads touch; tasksToWork is used only
        /// by the worker.
        /// </summary>
        private object locker = new object();

        /// <summary>
        /// Producers only add to incomeTasks. The worker moves its contents into tasksToWork under
        /// the lock and then works through that copy without holding the lock.
        /// </summary>
        private Queue<CustomLoggerLog> incomeTasks;
        private Queue<CustomLoggerLog> tasksToWork;

        private CustomLoggerLog taskToWork = null;

        private string dataPatch;
        private string fileName;
        private StreamWriter sw;

        private RuntimePlatform currentPlatform;

        public List<CustomLoggerLog> consoleLogs { get; private set; }

        public ProducerConsumerQueue(string _dataPatch, string _fileName, RuntimePlatform platform)
        {
            this.dataPatch = _dataPatch;
            this.fileName = _fileName;

            this.currentPlatform = platform;

            // File setup runs only with the file flag on and only on the listed desktop platforms;
            // otherwise sw stays null and all file writes are skipped.
            if (CustomLogger.IS_PRINT_LOGS_IN_LOGS_FILE)
            {
                if (platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor)
                {
                    if (System.IO.File.Exists(this.dataPatch + this.fileName))
                    {
                        FileInfo info = new FileInfo(this.dataPatch + this.fileName);
                        // Integer division truncates to whole mebibytes, so only files of 11 MiB
                        // or more are recreated. A 10.9 MiB file gives 10 and is appended to; an
                        // 11 MiB file gives 11 and is deleted.
                        if (info != null && info.Length / 1024 / 1024 > 10)
                        {
                            ClearLogFile();
                        }
                        else
                        {
                            OpenLogFile();
                        }
                    }
                    else
                    {
                        CreateLogFile();
                    }
                }
            }

            tasksToWork = new Queue<CustomLoggerLog>();
            incomeTasks = new Queue<CustomLoggerLog>();

            consoleLogs = new List<CustomLoggerLog>();

            // Started last, after the queues and the list exist, because DoWork reads them
            // immediately. As a background thread it does not keep the process alive.
            worker = new Thread(DoWork);
            worker.IsBackground = true;
            worker.Start();
        }

        private void ClearLogFile()
        {
            // Deleting and then recreating starts the file over with a fresh header row.
            File.Delete(this.dataPatch + this.fileName);
            CreateLogFile();
        }

        private void OpenLogFile()
        {
            try
            {
                // Appends to the existing file. If the file cannot be opened, sw stays null and
                // every later write and flush is skipped.
                this.sw = new StreamWriter(this.dataPatch + this.fileName, true);
            }
            catch (Exception)
            {
                this.sw = null;
            }
        }

        private void CreateLogFile()
        {
            this.sw = new StreamWriter(this.dataPatch + this.fileName, true);
            // The header's column order matches the rows written by PrintLogInTextFile. The flush
            // puts the header on disk before any entry; unlike OpenLogFile, a failure to open here
            // is not caught.
            this.sw.Write("Level\t | Local time\t\t | Server time\t\t | Message\t\t | StackTrace\t\t | " + this.sw.NewLine);
            this.sw.Write("------------------------------------------------------------------------------------------------------------------------------------------------------------------------" + this.sw.NewLine);
            this.sw.Flush();
        }

        public void EnqueueTask(CustomLoggerLog enqueuedLog)
        {
            // Once Dispose has set wh to null, calls are ignored, so logs sent after disposal are
            // dropped.
            if (wh != null)
            {
                lock (locker)
                {
                    incomeTasks.Enqueue(enqueuedLog);
                }
                // Set outside the lock so the worker can take the lock as soon as it wakes.
                wh.Set();
            }
        }

        public void Dispose()
        {
            // Drops all pending entries, queues the null stop signal and blocks until the worker
            // returns. Only then are the event and the file closed, so the worker never uses them
            // after they are closed.
            lock (locker)
            {
                incomeTasks.Clear();
                tasksToWork.Clear();
            }

            EnqueueTask(null);

            worker.Join();
            wh.Close();
            wh = null;

            if (this.sw != null)
            {
                this.sw.Close();
            }
        }

        private void DoWork()
        {
            while (true)
            {
                lock (locker)
                {
                    // Moves the whole backlog at once, so producers are held only for this copy
                    // and not for the file writes.
                    while (incomeTasks.Count > 0)
                    {
                        tasksToWork.Enqueue(incomeTasks.Dequeue());
                    }
                }

                if (tasksToWork.Count == 0)
                {
                    // Waits only when nothing is pending; after waking, the loop drains
                    // incomeTasks again.
                    wh.WaitOne();
                }
                else
                {
                    // Receives a copy of the whole batch before any entry is handled, including a
                    // null stop entry if one is present.
                    SendFilteredLogsToServer(tasksToWork.ToArray());

                    while (tasksToWork.Count > 0)
                    {
                        taskToWork = tasksToWork.Dequeue();

                        if (taskToWork == null)
                        {
                            // The stop signal ends the thread at once. Entries after it in the
                            // batch are not processed, and the file is left for Dispose to close.
                            return;
                        }

                        PrintLogInConsole(taskToWork);
                        // Internal-log entries, which Send and CheckAnswer produce, reach the
                        // console list but never the file.
                        if (CustomLogger.IS_PRINT_LOGS_IN_LOGS_FILE && currentPlatform != RuntimePlatform.WindowsWebPlayer && taskToWork.type != CustomLogType.internalLog)
                        {
                            PrintLogInTextFile(taskToWork);
                        }
                    }
                    // Flushes once per batch rather than once per entry.
                    if(currentPlatform != RuntimePlatform.WindowsWebPlayer && this.sw != null)
                    {
                        this.sw.Flush();
                    }
                }
            }
        }

        private void PrintLogInConsole(CustomLoggerLog log)
        {
            lock (locker)
            {
                // Trace: with 5000 entries the next add makes 5001; the add after that sees 5001 >
                // 5000, clears the list and restarts at 1.
                if(consoleLogs.Count > MAX_LOGS_IN_CONSOLE)
                {
                    consoleLogs.Clear();
                }

                consoleLogs.Add(log);
            }
        }

        public void ClearConsole()
        {
            lock (locker)
            {
                consoleLogs.Clear();
            }
        }

        private void PrintLogInTextFile(CustomLoggerLog log)
        {
            if (this.sw != null)
            {
                this.sw.Write(log.type.ToString() + "\t | " + log.localTime + "\t | " + log.serverTime + "\t | " + log.message + "\t | " + log.stackTrace + "\t | " + this.sw.NewLine);
            }
        }
    }

    private interface IProducerConsumerQueue : IDisposable
    {
        List<CustomLoggerLog> consoleLogs { get; }

        void EnqueueTask(CustomLoggerLog enqueuedLog);
        void ClearConsole();
    }

    public static List<CustomLoggerLog> ConsoleLogs
    {
        get
        {
            // Returns the queue's own list, which the worker keeps adding to, or a fresh empty
            // list before the first log has created the queue.
            if(tasksQueue != null)
            {
                if(tasksQueue.consoleLogs != null)
                {
                    return tasksQueue.consoleLogs;
                }
            }
            return new List<CustomLoggerLog>();
        }
    }

    public static void ClearConsole()
    {
        if (tasksQueue != null)
        {
            tasksQueue.ClearConsole();
        }
    }

    public enum CustomLogType
    {
        debug,
        info,
        warning,
        error,
        exeption,
        internalLog
    }

    public static void Log(string str, object warning, string appFilesAccessor)
    {
        // Ignores all three arguments and writes a fixed line straight to the Unity console,
        // bypassing the queue.
        Debug.Log("Fake custom log");
    }

    public static void LogDebug(string message, string tag = "")
    {
        // Each Log* helper stamps the entry with the caller's stack trace from StackTraceUtility
        // and the local time as yyyy-MM-dd HH:mm:ss, and marks it as not coming from Unity.
        PrintLog(CustomLogType.debug, false, tag, message, StackTraceUtility.ExtractStackTrace(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

    }

    public static void LogInfo(string message, string tag = "")
    {
        PrintLog(CustomLogType.info, false, tag, message, StackTraceUtility.ExtractStackTrace(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
    }

    public static void LogWarning(string message, string tag = "")
    {
        PrintLog(CustomLogType.warning, false, tag, message, StackTraceUtility.ExtractStackTrace(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
    }

    public static void LogError(string message, string tag = "")
    {
        PrintLog(CustomLogType.error, false, tag, message, StackTraceUtility.ExtractStackTrace(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
    }

    public static void LogInternal(string message, string tag = "")
    {
        PrintLog(CustomLogType.internalLog, false, tag, message, StackTraceUtility.ExtractStackTrace(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
    }

    public static void LogDebugFormat(string tag, string message, params object[] args)
    {
        // The Format variants take the tag first and build the message with string.Format, which
        // throws on a malformed format string before anything is queued.
        PrintLog(CustomLogType.debug, false, tag, string.Format(message, args), StackTraceUtility.ExtractStackTrace(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
    }

    public static void LogInfoFormat(string tag, string message, params object[] args)
    {
        PrintLog(CustomLogType.info, false, tag, string.Format(message, args), StackTraceUtility.ExtractStackTrace(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
    }

    public static void LogWarningFormat(string tag, string message, params object[] args)
    {
        PrintLog(CustomLogType.warning, false, tag, string.Format(message, args), StackTraceUtility.ExtractStackTrace(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
    }

    public static void LogErrorFormat(string tag, string message, params object[] args)
    {
        PrintLog(CustomLogType.error, false, tag, string.Format(message, args), StackTraceUtility.ExtractStackTrace(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
    }

    public static void UnityLog(string condition, string stacktrace, LogType type)
    {
        // Handler for Application.logMessageReceived: it maps Unity's level onto CustomLogType
        // with Assert merged into error, tags the entry "Unity" and keeps Unity's own stack trace.
        switch (type)
        {
            case LogType.Assert:
            case LogType.Error:
                PrintLog(CustomLogType.error, true, "Unity", condition, stacktrace, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                break;
            case LogType.Exception:
                PrintLog(CustomLogType.exeption, true, "Unity", condition, stacktrace, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                break;
            case LogType.Log:
                PrintLog(CustomLogType.info, true, "Unity", condition, stacktrace, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                break;
            case LogType.Warning:
                PrintLog(CustomLogType.warning, true, "Unity", condition, stacktrace, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                break;
        }
    }




    public static void SubscribeToUnityLog()
    {
        // Removing first means repeated subscribe calls register the handler only once.
        Application.logMessageReceived -= UnityLog;
        Application.logMessageReceived += UnityLog;
    }
    public static void UnSubscribeToUnityLog()
    {
        Application.logMessageReceived -= UnityLog;
    }

    private static void PrintLog(CustomLogType _type, bool _isProductionLog, string _tag, string _message, string _stackTrace, string _localTime)
    {
        // The second parameter is stored as isUnityLog. Outside the Windows and macOS editors this
        // returns before anything is created, so no entry is queued.
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
            return;
        }

        if (tasksQueue == null)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                tasksQueue = CreateQueue(Application.dataPath + LOGS_PATCH, LOGS_FILE_NAME, Application.platform);
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                tasksQueue = CreateQueue(Application.dataPath + "/", LOGS_FILE_NAME, Application.platform);
            }
        }

        if (tasksQueue != null)
        {
            tasksQueue.EnqueueTask(new CustomLoggerLog(_type, _isProductionLog, _tag, _message, _stackTrace, _localTime));
        }
    }

    private static IProducerConsumerQueue CreateQueue(string dataPatch, string fileName, RuntimePlatform platform)
    {
        return new ProducerConsumerQueue(dataPatch, fileName, platform);
    }

    public static void OnEditorCallBack(bool isClearOnPlay)
    {
        // Clears the console list only in play mode and only when isClearOnPlay is true; in edit
        // mode nothing happens.
        if (Application.isPlaying)
        {
            if (isClearOnPlay)
            {
                ClearConsole();
            }
        }
        else
        {

        }
    }


    public static void OnNeedDispose()
    {
        if (tasksQueue != null)
        {
            tasksQueue.Dispose();
        }
    }

    public enum WatcherDataType
    {
        Float, Int, Long, Bool, String, Vector2, Vector3, Rect, Image, Color
    }

    /// <summary>
    /// One watched value. data holds the value last returned to the caller, while
    /// newDataFromConsole and isDataChangedInConsole carry a pending edit that UpdateWatcher
    /// applies on the next Watch call with this name.
    /// </summary>
    public class Watcher
    {
        public string name;

        public WatcherDataType dataType;

        public object data;

        public bool isDataChangedInConsole = false;
        public object newDataFromConsole = null;

        public Watcher(string _name, WatcherDataType _type, object _data)
        {
            name = _name;
            dataType = _type;
            data = _data;

            isDataChangedInConsole = false;
            newDataFromConsole = _data;
        }

        public void Update(Watcher newValue)
        {
            // Copies every field, including a pending edit and its flag.
            this.name = newValue.name;
            this.dataType = newValue.dataType;
            this.data = newValue.data;
            this.isDataChangedInConsole = newValue.isDataChangedInConsole;
            this.newDataFromConsole = newValue.newDataFromConsole;
        }
    }


    public static Dictionary<string, Watcher> WatchersList
    {
        get
        {
            if(watchers != null)
            {
                return watchers;
            }
            return new Dictionary<string, Watcher>();
        }

        set
        {
            // The setter replaces the whole table, but only when the current one is not null.
            if (watchers != null)
            {
                watchers = value;
            }
        }
    }


    public static float Watch(string Name, float varaible)
    {
        // Each overload passes its value through UpdateWatcher and casts the result back to the
        // argument's type.
        return (float)UpdateWatcher(Name, WatcherDataType.Float, varaible);
    }

    public static int Watch(string Name, int varaible)
    {
        return (int)UpdateWatcher(Name, WatcherDataType.Int, varaible);
    }

    public static long Watch(string Name, long varaible)
    {
        return (long)UpdateWatcher(Name, WatcherDataType.Long, varaible);
    }

    public static bool Watch(string Name, bool varaible)
    {
        return (bool)UpdateWatcher(Name, WatcherDataType.Bool, varaible);
    }

    public static string Watch(string Name, string varaible)
    {
        return (string)UpdateWatcher(Name, WatcherDataType.String, varaible);
    }

    public static Vector2 Watch(string Name, Vector2 varaible)
    {
        return (Vector2)UpdateWatcher(Name, WatcherDataType.Vector2, varaible);
    }

    public static Vector3 Watch(string Name, Vector3 varaible)
    {
        return (Vector3)UpdateWatcher(Name, WatcherDataType.Vector3, varaible);
    }

    public static Rect Watch(string Name, Rect varaible)
    {
        return (Rect)UpdateWatcher(Name, WatcherDataType.Rect, varaible);
    }

    public static Texture Watch(string Name, Texture varaible)
    {
        return (Texture)UpdateWatcher(Name, WatcherDataType.Image, varaible);
    }

    public static Color Watch(string Name, Color varaible)
    {
        return (Color)UpdateWatcher(Name, WatcherDataType.Color, varaible);
    }



    private static object UpdateWatcher(string _name, WatcherDataType _type, object _data)
    {
        // Only the Windows editor keeps watchers; everywhere else the caller's value comes
        // straight back.
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            return _data;
        }

        // For an existing name, the stored value's type must match the requested kind. On a
        // mismatch the caller's value is returned and the stored watcher is left untouched.
        if (watchers.ContainsKey(_name))
        {
            if (CheckMatchType(_type, watchers[_name]))
            {
                // A console edit wins once. For example, Watch("speed", 2f) after the console set
                // 5f returns 5f and clears the flag, and the next Watch("speed", 2f) returns 2f
                // again.
                if (watchers[_name].isDataChangedInConsole)
                {
                    watchers[_name].isDataChangedInConsole = false;
                    watchers[_name].data = watchers[_name].newDataFromConsole;
                }
                else
                {
                    watchers[_name].data = _data;
                }
            }
            else
            {
                return _data;
            }
        }
        else
        {
            // The first call for a name records it and returns the caller's value unchanged.
            watchers.Add(_name, new Watcher(_name, _type, _data));
        }
        return watchers[_name].data;
    }

    private static bool CheckMatchType(WatcherDataType _type, Watcher watcher)
    {
        // Tests the runtime type of the stored data, not the watcher's recorded dataType, so a
        // null stored value never matches.
        switch (_type)
        {
            case WatcherDataType.Float: return watcher.data is float;

            case WatcherDataType.Int: return watcher.data is int;

            case WatcherDataType.Long: return watcher.data is long;

            case WatcherDataType.Bool: return watcher.data is bool;

            case WatcherDataType.String: return watcher.data is string;

            case WatcherDataType.Vector2: return watcher.data is Vector2;

            case WatcherDataType.Vector3: return watcher.data is Vector3;

            case WatcherDataType.Rect: return watcher.data is Rect;

            case WatcherDataType.Image: return watcher.data is Texture;

            case WatcherDataType.Color: return watcher.data is Color;

            default: return false;
        }
    }

    public static string ownExternalIP { get; private set; }

    private static void SendFilteredLogsToServer(CustomLoggerLog[] logs)
    {

        // Called on the worker thread with each batch; while IS_SEND_LOGS_TO_SERVER is false it
        // returns without sending.
        if (!IS_SEND_LOGS_TO_SERVER)
        {
            return;
        }
    }

    private static void SendLogsToServer(CustomLoggerLog[] log)
    {
        attempts = 0;
    }


    private static void Send(string json)
    {
        // Any exception from the request or the retry chain is caught and recorded as an internal
        // log tagged "post". That log reaches the console list but not the file, and such failures
        // do not raise attempts.
        try
        {
            string response = POST(string.Empty, json);
            CheckAnswer(json, response);
        }
        catch (Exception e)
        {
            LogInternal(e.Message + " stackTrace:" + e.StackTrace, "post");
        }
    }

    private static void CheckAnswer(string textRequest, string textAnswer)
    {
        // Only the exact reply "OK." counts as success; otherwise Send runs again until attempts
        // reaches maxAttempts. Starting from 0, five rejected replies in a row mean five sends in
        // total.
        if (textAnswer != "OK.")
        {
            LogInternal("============== Error in CheckAnswer (SendCustomLogs), answer: " + textAnswer, "post");
            attempts++;
            if (attempts < maxAttempts)
            {
                Send(textRequest);
            }
        }
    }

    private static string POST(string Url, string Data)
    {

        // Sends Data as a form-urlencoded body with an explicit Content-Length and a 100000 ms
        // timeout. Exceptions from the request propagate to Send.
        WebRequest req = WebRequest.Create(Url);
        req.Method = "POST";
        req.Timeout = 100000;

        req.ContentType = "application/x-www-form-urlencoded";
        byte[] sentData = Encoding.GetEncoding(1251).GetBytes(Data);

        req.ContentLength = sentData.Length;

        Stream sendStream = req.GetRequestStream();
        sendStream.Write(sentData, 0, sentData.Length);
        sendStream.Close();

        WebResponse res = req.GetResponse();

        Stream ReceiveStream = res.GetResponseStream();
        StreamReader sr = new StreamReader(ReceiveStream, Encoding.UTF8);

        Char[] read = new Char[256];

        // Reads the reply as UTF-8 in 256-character chunks, appending each one until Read returns
        // 0.
        int count = sr.Read(read, 0, 256);
        string Out = string.Empty;
        while (count > 0)
        {
            string str = new String(read, 0, count);
            Out += str;
            count = sr.Read(read, 0, 256);
        }
        return Out;
    }
}
