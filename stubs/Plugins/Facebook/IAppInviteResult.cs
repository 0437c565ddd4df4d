// Stand-in for the Facebook SDK for Unity: the result of an app invite (the code reads none of its members).
namespace Facebook.Unity
{
    public interface IAppInviteResult
    {
    }
}
