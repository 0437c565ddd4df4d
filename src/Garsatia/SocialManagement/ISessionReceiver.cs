/*
 * Session receiver contract: create, get and set hybrid sessions by IdType and id, copy a world
 * between two DLSessions, and cancel a task. Every method returns void, so outcomes arrive only
 * through the events.
 */
using System;

namespace Garsatia.SocialManagement
{
    public interface ISessionReceiver : IServiceBase
    {
        /// <summary>
        /// isFacebook defaults to false in both CreateHybrid and GetHybrid.
        /// </summary>
        void CreateHybrid(IdType type, string id, bool isFacebook = false);
        void GetHybrid(IdType type, string id, bool isFacebook = false);
        void SetHybrid(string taskSessionId, IdType type);
        void CopyWorld(DLSession typeFrom, DLSession typeTo, string id);
        void OnCancel(ATask task);

        event Action<IdType, string> OnHandleEmptyWorld;
        event Action OnAuthFailed;
        event Action<ATask> OnSetHybridCancelled;
        event Action<ATask> OnSetHybridFailed;
        event Action<DLSession> OnCreateHybrid;
        event Action<DLSession> OnGetHybrid;
        event Action OnSetHybrid;
        event Action<string, DLSession, DLSession> OnCopyWorld;
    }
}
