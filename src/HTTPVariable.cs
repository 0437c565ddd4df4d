// Plain form field: a name and its text.
using System.Globalization;

public class HTTPVariable : IHTTPField
{
    private readonly string _value;

    public HTTPVariable(string name, string value)
    {
        Name = name;
        // A null value is kept as an empty string, so ContentToString never returns null.
        _value = value ?? string.Empty;
    }

    /// <summary>
    /// Written in the invariant culture, so the number's text is the same in every locale.
    /// </summary>
    public HTTPVariable(string name, int value)
        : this(name, value.ToString(CultureInfo.InvariantCulture))
    {
    }

    public string Name { get; private set; }

    public string ContentToString()
    {
        return _value;
    }
}
