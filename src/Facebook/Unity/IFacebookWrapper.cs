/*
 * Contract over Facebook SDK operations. Each asynchronous call takes an optional FacebookDelegate
 * callback typed to its own result, and IsInitialized and IsLoggedIn expose the current state.
 */
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IFacebookWrapper : IServiceBase
    {
        bool IsInitialized { get; }
        bool IsLoggedIn { get; }

        void Init();

        /// <summary>
        /// Both parameters default to null, so a bare call passes neither a permission list nor a
        /// callback.
        /// </summary>
        void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null);

        void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null);

        void LogOut();

        /// <summary>
        /// Recipients, filters, exclusions and the recipient cap default to null. Data and title
        /// default to empty strings, and the callback defaults to null.
        /// </summary>
        void AppRequest(
                        string message,
                        IEnumerable<string> to = null,
                        IEnumerable<object> filters = null,
                        IEnumerable<string> excludeIds = null,
                        int? maxRecipients = null,
                        string data = "",
                        string title = "",
                        FacebookDelegate<IAppRequestResult> callback = null);

        void MobileAppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null);

        void MobileRefreshCurrentAccessToken();
    }
}
