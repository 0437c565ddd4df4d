/// <summary>
/// Field of an HTTP request.
/// </summary>
public interface IHTTPField
{
    string Name { get; }

    /// <summary>
    /// A name plus string content make up one request field.
    /// </summary>
    string ContentToString();
}
