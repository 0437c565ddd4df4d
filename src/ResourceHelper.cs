using System;
using UnityEngine;

/// <summary>
/// Helpers for reading content from WWW instances.
/// </summary>
public static class ResourceHelper
{
    /// <summary>
    /// Reads the content loaded by a WWW instance.
    /// While reading, log messages are watched: if a "WWWCached" message
    /// appears, "WWWCached data error" is reported through _errorMessage,
    /// so the caller can decide whether the content is still usable.
    /// </summary>
    /// <param name="_wwwInstance"></param>
    /// <param name="_errorMessage"></param>
    /// <returns>_www.text, i.e. WWW loaded content, or null if it is empty or could not be read</returns>
    public static string GetWWWText(WWW _wwwInstance, out string _errorMessage)
    {
        string text = null;
        string error = null;
        try
        {
            // Unity reports cache faults only through the log, so a temporary callback records
            // them while the text is read.
            Application.RegisterLogCallback((_msg, _trace, _type) =>
            {
                if(string.IsNullOrEmpty(_msg))
                    return;
                
                if (_msg.Contains("WWWCached"))
                {
                    error = "WWWCached data error";
                }
            });
            if(!string.IsNullOrEmpty(_wwwInstance.text))
            {
                text = _wwwInstance.text;
            }
        }
        catch(Exception e)
        {
            // A message caught by the log callback takes precedence over the exception text.
            if (error == null)
            {
                error = e.GetType() + ": " + e.Message;
            }
        }
        finally
        {
            // Restores the scene's normal log handler even when reading threw.
            Locator.Updater.RegisterLogHandler();
        }
        _errorMessage = error;
        return text;
    }
}
