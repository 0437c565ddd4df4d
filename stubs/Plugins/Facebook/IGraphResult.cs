// Stand-in for the Facebook SDK for Unity: the result of a Graph API call (the code reads none of its members).
namespace Facebook.Unity
{
    public interface IGraphResult
    {
    }
}
