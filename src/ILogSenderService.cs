using UnityEngine;
using System;

/// <summary>
/// Provides debug logs sending
/// </summary>
public interface ILogSenderService : IServiceBase
{
    /// <summary>
    /// done is optional; it receives true or false for the send result.
    /// </summary>
    void SendLogWithAttachment(string url, string attachment, Action<bool> done = null);
}
