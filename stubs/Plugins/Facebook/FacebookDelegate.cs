// Stand-in for the Facebook SDK for Unity: the callback that receives a request's result.
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);
}
