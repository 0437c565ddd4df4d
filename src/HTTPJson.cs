// JSON form field: a name and its value written as JSON text.
using Newtonsoft.Json;

public class HTTPJson : IHTTPField
{
    private readonly object _value;

    public HTTPJson(string name, object value)
    {
        Name = name;
        _value = value;
    }

    public string Name { get; private set; }

    public string ContentToString()
    {
        return JsonConvert.SerializeObject(_value);
    }
}
