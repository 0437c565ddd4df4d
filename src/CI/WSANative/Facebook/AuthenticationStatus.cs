/*
 * Authentication outcome: success, user cancellation or HTTP error. Success is the zero default.
 */
namespace CI.WSANative.Facebook
{
    public enum AuthenticationStatus
    {
        Success,
        UserCancel,
        ErrorHttp
    }
}
