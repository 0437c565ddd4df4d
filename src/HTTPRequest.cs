// HTTP request builder: collects the form fields (the argument pairs and the
// added fields) and makes the transport request through the container's IRequestFactory.
using System.Collections.Generic;
using Network.WebRequestBridge;

public class HTTPRequest
{
    public class URLRequestHeader
    {
        public URLRequestHeader(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    protected readonly IServiceContainer _container;
    private readonly string _url;
    private readonly Dictionary<string, string> _args;
    private readonly List<IHTTPField> _fields = new List<IHTTPField>();

    public HTTPRequest(string url, Dictionary<string, string> args, IServiceContainer container)
    {
        _url = url;
        _args = args;
        _container = container;
    }

    public void AddField(IHTTPField field)
    {
        _fields.Add(field);
    }

    /// <summary>One variable per argument pair, then the added fields in order.</summary>
    protected virtual List<IHTTPField> FormParamsArray()
    {
        var result = new List<IHTTPField>();
        if (_args != null)
        {
            foreach (KeyValuePair<string, string> arg in _args)
                result.Add(new HTTPVariable(arg.Key, arg.Value));
        }
        result.AddRange(_fields);
        return result;
    }

    /// <summary>A POST of the fields, or a GET when there are none.</summary>
    public AWebRequest ToWebRequest()
    {
        return _container.Use<IRequestFactory>().CreateWebRequest(_url, _container.Use<IConfig>().RequestTimeout, FormParamsArray(), null, null);
    }
}
