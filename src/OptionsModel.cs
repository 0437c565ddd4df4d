// Options model: mirrors the storage's "options" (server_time, sq_session_id,
// admin, last_command_id, last_command_time) as the init answer and the commands change it.
using System;

public class OptionsModel : AContextEventHandler, IDataCenterModel
{
    public Action OnLastPostIdChanged;

    public OptionsModel(IServiceContainer container) : base(container)
    {
        container.Use<IContextEventDispatcher>().AddHandler("options", this);
    }

    public double ServerTime { get; private set; }
    public string SqSessionId { get; private set; }
    public bool Admin { get; private set; }
    public int LastCommandId { get; private set; }
    public double LastCommandTime { get; private set; }

    /// <summary>A change of "options" sets every field it holds; a change of "options.name" sets that one.</summary>
    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        if (splitPropertyName.Length == 1)
        {
            if (propertyValue == null || !propertyValue.IsObject)
                return;
            foreach (string name in propertyValue.GetPropertyNames())
                Set(name, propertyValue[name]);
        }
        else
            Set(splitPropertyName[1], propertyValue);
    }

    private void Set(string name, AJSValue value)
    {
        bool empty = value == null || value.IsNull;
        switch (name)
        {
            case "server_time": ServerTime = empty ? 0 : value.AsNumber; break;
            case "sq_session_id": SqSessionId = empty ? null : value.AsString; break;
            case "admin": Admin = !empty && value.AsBool; break;
            case "last_command_id": LastCommandId = empty ? 0 : value.AsInt; break;
            case "last_command_time": LastCommandTime = empty ? 0 : value.AsNumber; break;
        }
    }
}
