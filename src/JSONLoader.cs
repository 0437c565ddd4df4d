// JSON loader: a request loader whose reply is read as JSON into an AJSValue
// made by the script factory; a reply that is not JSON is reported through OnError.
using JsonFx.Json;

public class JSONLoader : RequestLoader
{
    private readonly IFactory _factory;
    private AJSValue _data;

    public JSONLoader(IFactory factory)
    {
        _factory = factory;
    }

    public AJSValue Data
    {
        get { return _data; }
    }

    protected override void RequestDone()
    {
        object parsed;
        try
        {
            parsed = RawData == null ? null : JsonReader.Deserialize(RawData);
        }
        catch (JsonDeserializationException e)
        {
            Fail("reply is not JSON: " + e.Message);
            return;
        }
        _data = _factory.CreateValue(parsed);
        base.RequestDone();
    }
}
