/*
 * Disposable logging service. LogHandler matches Unity's log callback signature and MaxLogEntries
 * can be set. Logs can be swapped to a file, read, compressed or sent.
 */
using UnityEngine;

using System;

public interface ILoggerEx : IServiceBase, IDisposable
{
    void LogHandler(string condition, string stacktrace, LogType type);

    string GetLogPath(int i, string memoryprofileTxt, string persistentDataPath);

    int MaxLogEntries { get; set; }

    void SendLog();

    void SwapLogToFile();

    string ReadLogs();

    string GetCompressedLogs();
}
