/*
 * Cleans each log message and passes it to LogOnError, while the file-related members do nothing
 * and return empty strings.
 */
using System.Text.RegularExpressions;
using System;
using UnityEngine;

public class LoggerExWeb : LoggerExBase
{
	override protected string LogFileName
	{
		get
		{
			return "log.txt";
		}
	}

	override protected string LogPath
	{
		get
		{
			return string.Empty;
		}
	}

	override public void LogHandler(string logString, string stackTrace, LogType type)
	{
		// Strips a leading timestamp and ">>>" marker, so "0000-00-00 00:00:00.000 >>> msg"
		// becomes "msg".
		logString = Regex.Replace(logString, @"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3}\s\>{3}\s", string.Empty);

		// For preference-saving failures, the preference size report is appended to the message.
		if (logString.Contains("PlayerPrefs will not be saved"))
		{
			logString = logString + "\n" + PlayerPreferences.GetPrefsSizeInfo();
		}

		LogOnError(logString, stackTrace, type);
	}

	override public void SwapLogToFile()
	{
	}

	override public string ReadLogs()
	{
		return string.Empty;
	}

	override public string GetCompressedLogs()
	{
		return string.Empty;
	}

	override public string TryGetAttachmentLogs()
	{
		return string.Empty;
	}
}
