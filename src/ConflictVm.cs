/*
 * View model for a failed shared command that holds its name, parameters and error code. All three
 * are set once at construction and read by the conflict scenario.
 */
using Common.Models;

public class ConflictVm : ViewModelBase
{
    public ConflictVm(IServiceContainer container, IViewModelFactory factory, string commandName, System.Collections.Generic.Dictionary<string, object> commandParams, ErrorCode errorCode) : base(container, factory)
    {
        ErrorCode = errorCode;
        CommandParams = commandParams;
        CommandName = commandName;
    }

    public string CommandName { get; private set; }
    public System.Collections.Generic.Dictionary<string, object> CommandParams { get; private set; }
    public ErrorCode ErrorCode { get; private set; }
}
