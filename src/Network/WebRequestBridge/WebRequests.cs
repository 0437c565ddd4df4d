/*
 * Web request backend choice; Unity is the only member.
 */
namespace Network.WebRequestBridge
{
    public enum WebRequests
    {
        Unity
    }
}
