/*
 * Resolves a server message and tells the caller through a bool callback whether to continue.
 */
using System;

public interface IServerMessageResolver : IServiceBase {

    void ResolveMessage(AJSValue data, Action<bool> continueCallback);
}
