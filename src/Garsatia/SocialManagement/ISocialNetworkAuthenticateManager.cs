/*
 * Authenticator contract that raises an event with the received hybrid session, exposes the last
 * id, and saves state or clears its cache.
 */
using System;

namespace Garsatia.SocialManagement
{
    public interface ISocialNetworkAuthenticateManager : IServiceBase, IResettable
    {
        event Action<DLSession> OnHybridSessionReceived;

        void Authenticate(bool skipAuth);

        string LastId { get; }

        void SaveState();

        void ClearCache();
    }
}
