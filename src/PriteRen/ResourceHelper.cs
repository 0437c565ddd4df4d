/*
 * Reads the text of a finished web download, from either a Unity WWW or a RequestLoader, and
 * reports problems through an out string instead of throwing. While reading, a temporary Unity log
 * callback watches for messages mentioning WWWCached and records an error. An exception during the
 * read also becomes the error text. Empty or missing text yields null.
 */
using System;
using UnityEngine;

namespace PriteRen
{
    public static class ResourceHelper
    {
        public static string GetWWWText(WWW _wwwInstance, out string _errorMessage)
        {
            string result = null;
            string error = null;
            try
            {
                // RegisterLogCallback replaces the current handler, which is why the finally block
                // puts the app's handler back.
                Application.RegisterLogCallback((_msg, _trace, _type) =>
                {
                    if (!string.IsNullOrEmpty(_msg) &&
                        _msg.Contains("WWWCached"))
                    {
                        error = "WWWCached data error";
                    }
                });
                if (!string.IsNullOrEmpty(_wwwInstance.text))
                {
                    result = _wwwInstance.text;
                }
            }
            catch (Exception e)
            {
                // A cached-data message seen in the log wins over the exception text when both
                // occur.
                if (error == null)
                {
                    error = string.Format("{0}: {1}", e.GetType(), e.Message);
                }
            }
            finally
            {
                // Runs on success and failure alike, so the temporary callback never stays
                // installed.
                Locator.Updater.RegisterLogHandler();
            }
            _errorMessage = error;
            return result;
        }
        
        public static string GetWWWText(RequestLoader _wwwInstance, out string _errorMessage)
        {
            string result = null;
            string error = null;
            try
            {
                Application.RegisterLogCallback((_msg, _trace, _type) =>
                {
                    if (!string.IsNullOrEmpty(_msg) &&
                        _msg.Contains("WWWCached"))
                    {
                        error = "WWWCached data error";
                    }
                });
                if (!string.IsNullOrEmpty(_wwwInstance.RawData))
                {
                    result = _wwwInstance.RawData;
                }
            }
            catch (Exception e)
            {
                if (error == null)
                {
                    error = string.Format("{0}: {1}", e.GetType(), e.Message);
                }
            }
            finally
            {
                Locator.Updater.RegisterLogHandler();
            }
            _errorMessage = error;
            return result;
        }
    }
}
