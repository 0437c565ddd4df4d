/*
 * Shared-logic context: commands run by name with AJSValue parameters, server responses are fed
 * back in, queries read state, and predicates sort commands and services into delayed, skippable
 * or immediate.
 */
namespace CoreShared {

    public interface ISharedContext {
        ExecuteResult Execute(string name, AJSValue _params);
        AJSValue HandleServerResponse(AJSValue param);
        void Reset();
        AJSValue Query(string name, AJSValue args);
        void SetGroup(string group);
        bool IsDelayedCommand(string name);
        bool IsSkippableCommand(string name);
        bool IsSkippableService(string serviceId);
        bool IsImmediateCommand(string name);
        string GetUseServiceCommandName(string serviceName);
        ExecuteResult TryExecute(string name, AJSValue @params);
    }
}
