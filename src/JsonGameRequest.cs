// Service request: the fields plus the player's session ("uid", "key"
// from IConfig, once authorised) and format=json, the form the game server reads.
using System.Collections.Generic;

public class JsonGameRequest : HTTPRequest
{
    public JsonGameRequest(string url, Dictionary<string, string> args, IServiceContainer container)
        : base(url, args, container)
    {
    }

    protected override List<IHTTPField> FormParamsArray()
    {
        List<IHTTPField> result = base.FormParamsArray();
        IConfig config = _container.Use<IConfig>();
        if (!string.IsNullOrEmpty(config.UserHybridId))
        {
            result.Add(new HTTPVariable("uid", config.UserHybridId));
            result.Add(new HTTPVariable("key", config.AuthKey));
        }
        result.Add(new HTTPVariable("format", "json"));
        return result;
    }
}
