/*
 * Disposable platform authenticator. Its outcomes (world selection, reload, Facebook relink and
 * completion) arrive as events, not as return values.
 */
using System;
using UnityEngine;

namespace Garsatia.SocialManagement
{
    public interface ISocialPlatformAuthenticator : IDisposable
    {
        void Init();

        void AuthenticateInSocialNetwork(bool skipAuth);

        event Action<string> OnShowWorldSelectionDialog;

        event Action OnApplicationNeedReload;

        event Action<DLSession> OnRelinkFacebook;

        event Action OnComplete;
    }
}
