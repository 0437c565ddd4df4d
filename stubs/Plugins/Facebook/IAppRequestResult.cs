// Stand-in for the Facebook SDK for Unity: the result of an app request (the code reads none of its members).
namespace Facebook.Unity
{
    public interface IAppRequestResult
    {
    }
}
