// Log keeper: keeps the latest log lines (errors with their stack traces)
// and saves them to a file under persistentDataPath for crash reports and support letters.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;

/// <summary>
/// Subclasses supply only the folder and file name. The buffer, trimming, saving and compression
/// are shared.
/// </summary>
public abstract class LoggerExBase : ServiceBase, ILoggerEx
{
    /// <summary>
    /// Kept in memory in arrival order, oldest first. Nothing is written to disk until
    /// SwapLogToFile.
    /// </summary>
    private readonly List<string> _entries = new List<string>();

    protected LoggerExBase()
    {
        MaxLogEntries = 500;
    }

    public int MaxLogEntries { get; set; }

    protected abstract string LogFileName { get; }

    protected abstract string LogPath { get; }

    protected string LogFile
    {
        // With LogPath "logs" and LogFileName "app.txt", this is persistentDataPath/logs/app.txt.
        get { return Path.Combine(Path.Combine(Application.persistentDataPath, LogPath), LogFileName); }
    }

    public virtual void LogHandler(string logString, string stackTrace, LogType type)
    {
        LogOnError(logString, stackTrace, type);
    }

    protected void LogOnError(string logString, string stackTrace, LogType type)
    {
        // The time stamp is local time, with milliseconds.
        string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, type, logString);
        if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
            line += "\n" + stackTrace;
        _entries.Add(line);
        // With the limit of 500, the 501st line drops the oldest one, so only the newest 500
        // remain.
        if (_entries.Count > MaxLogEntries)
            _entries.RemoveRange(0, _entries.Count - MaxLogEntries);
    }

    public string GetLogPath(int i, string memoryprofileTxt, string persistentDataPath)
    {
        // For i = 2 and "memory.txt", this gives <persistentDataPath>/2_memory.txt.
        return Path.Combine(persistentDataPath, i + "_" + memoryprofileTxt);
    }

    public virtual void SendLog()
    {
        SwapLogToFile();
    }

    public virtual void SwapLogToFile()
    {
        string file = LogFile;
        // The folder is created first, since WriteAllText does not create missing directories.
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // Overwrites the file with the current buffer, so it holds only the retained lines.
        File.WriteAllText(file, string.Join("\n", _entries.ToArray()));
    }

    public virtual string ReadLogs()
    {
        string file = LogFile;
        // Once a file exists, it is returned instead of the buffer, even if newer lines have been
        // logged since it was written.
        return File.Exists(file) ? File.ReadAllText(file) : string.Join("\n", _entries.ToArray());
    }

    public virtual string GetCompressedLogs()
    {
        byte[] data = Encoding.UTF8.GetBytes(ReadLogs());
        using (MemoryStream output = new MemoryStream())
        {
            // The gzip stream is disposed before ToArray so its last block and footer are in the
            // output. The bytes are then Base64-encoded for sending as text.
            using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
                zip.Write(data, 0, data.Length);
            return Convert.ToBase64String(output.ToArray());
        }
    }

    public virtual string TryGetAttachmentLogs()
    {
        return ReadLogs();
    }
}
