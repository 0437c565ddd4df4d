/*
 * Authenticates the user against every configured social network and then reports one stored
 * session. Authenticate queues an AuthenticateTask for each network that has an authenticator
 * type, all sharing one IdStorage. When the queue completes, CallReceived raises
 * OnHybridSessionReceived with a session that has a session id. SaveState and ClearCache persist
 * or wipe that storage.
 */
namespace Garsatia.SocialManagement
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class SocialNetworkAuthenticateManager : ServiceBase, ISocialNetworkAuthenticateManager, IServiceBase, IResettable
    {
        private TaskQueue _queue;
        private readonly IdStorage keyStorage = new IdStorage();

        public event Action<DLSession> OnHybridSessionReceived;

        public SocialNetworkAuthenticateManager()
        {
            this.OnHybridSessionReceived = delegate (DLSession a) {
            };
        }

        /// <summary>
        /// Walks networks in socials order and stops at the first with a non-empty SessionId; if
        /// none has one, no event is raised. Several networks map to GAME_CENTER, so they read the
        /// same slot.
        /// </summary>
        private void CallReceived()
        {
            foreach (SocialNetwork network in base.Use<ISocialUser>().socials)
            {
                DLSession networkSession = this.keyStorage[network.SocialType];
                if (!string.IsNullOrEmpty(networkSession.SessionId))
                {
                    this.OnHybridSessionReceived(networkSession);
                    break;
                }
            }
        }

        public void SaveState()
        {
            this.keyStorage.Save();
        }

        public override void OnContainerSet()
        {
            if (base.Use<ISocialUser>().socials.Count == 0)
            {
                DebugLogs.D.LogWarning("Social", "There are no socials connected!", new object[0]);
            }
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            if (this._queue != null)
            {
                this._queue.Clear();
                this._queue.QueueComlete -= new Action(this.CallReceived);
            }
        }

        /// <summary>
        /// Drops every subscriber by replacing them with an empty delegate, which keeps the event
        /// non-null for CallReceived.
        /// </summary>
        public void Reset()
        {
            this.OnHybridSessionReceived = delegate (DLSession a) {
            };
        }

        public void ClearCache()
        {
            this.keyStorage.Clear();
        }

        public void Authenticate(bool skipAuth)
        {
            this._queue = new TaskQueue();
            List<SocialNetwork> list = base.Use<ISocialUser>().socials;
            DebugLogs.D.Log("Social", "Authenticate. socials = " + list.Count, new object[0]);
            foreach (SocialNetwork network in list)
            {
                DebugLogs.D.Log("Social", " social = " + network.Code, new object[0]);
                // Networks without an authenticator type, such as DEV, get no task.
                if (network.AuthenticatorType != null)
                {
                    AuthenticateTask task = new AuthenticateTask(network.AuthenticatorType, this.keyStorage, base.Container, skipAuth);
                    this._queue.AddTask(task, false);
                }
            }
            this._queue.QueueComlete += new Action(this.CallReceived);
            this._queue.Start();
        }

        public string LastId =>
            this.keyStorage.LastId;
    }
}
