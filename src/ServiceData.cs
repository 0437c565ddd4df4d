// ServiceData: a service call's reply read as data; ErrorCode is its "error_code" (null when the reply has none).
public class ServiceData
{
    public ServiceData(AJSValue data)
    {
        if (data != null && data.IsObject && data.HasProperty("error_code"))
            ErrorCode = data.GetProperty("error_code").AsString;
    }

    public string ErrorCode { get; private set; }
}
