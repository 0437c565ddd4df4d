/*
 * Event that carries a conflicting shared command's name, parameters and error code. Each is set
 * once in the constructor and is read-only afterwards.
 */
using Common.Models;
using System.Collections.Generic;

public class SharedCommandConfilctEvent : IEvent
{
    public SharedCommandConfilctEvent(string commandName, Dictionary<string, object> commandParams, ErrorCode errorCode)
    {
        CommandName = commandName;
        CommandParams = commandParams;
        ErrorCode = errorCode;
    }

    public string CommandName { get; private set; }
    public ErrorCode ErrorCode { get; private set; }
    public Dictionary<string, object> CommandParams { get; private set; }
}
