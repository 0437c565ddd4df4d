/*
 * Declares the queue that loads resource bundles, with loaded and failed events that subclasses
 * raise through the Invoke helpers.
 */
using System;

namespace PriteRen.Loading
{
    public abstract class AResourceQueue
    {
        #region Properties

        public abstract int Count { get; }

        /// <summary>
        /// Field-like events can only be read inside the declaring class, so these properties let
        /// subclasses check for subscribers.
        /// </summary>
        protected bool OnFailedIsNull
        {
            get { return OnFailed == null; }
        }

        protected bool OnLoadedIsNull
        {
            get { return OnLoaded == null; }
        }

        #endregion

        #region Events

        public event Action OnFailed;
        public event Action<OneRes> OnLoaded;

        #endregion

        #region Protected methods

        /// <summary>
        /// With no subscriber the call does nothing.
        /// </summary>
        protected void InvokeOnLoaded(OneRes res)
        {
            if (OnLoaded != null)
            {
                OnLoaded(res);
            }
        }

        protected void InvokeOnFailed()
        {
            if (OnFailed != null)
            {
                OnFailed();
            }
        }

        #endregion

        #region Public methods

        public abstract void Uninit();
        public abstract bool AddListener(string name, string resName, Action onDone);
        public abstract void Update();
        public abstract int FreeSpace { get; }
        public abstract bool StartLoadingBundle(OneRes resource, string crc = "");

        #endregion
    }
}
