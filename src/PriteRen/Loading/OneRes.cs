// Bundle entry: one bundle of the content list, its version and CRC, the
// loader fetching it, and the callers waiting for it.
using System;
using System.Collections.Generic;

namespace PriteRen.Loading
{
    public class OneRes
    {
        public OneRes()
        {
            OnDone = new List<Action>();
            ResToLoad = new List<string>();
            Crc = string.Empty;
        }

        public string Name { get; set; }

        public int Version { get; set; }

        public string Crc { get; set; }

        public bool LoadOnStart { get; set; }

        public bool UnloadBundle { get; set; }

        /// <summary>The assets wanted from the bundle once it is loaded.</summary>
        public List<string> ResToLoad { get; private set; }

        public List<Action> OnDone { get; private set; }

        public BundleLoader ResBundle { get; set; }

        // The same entry under the names the older managers and queues use.
        public string mName { get { return Name; } set { Name = value; } }

        public int mVersion { get { return Version; } set { Version = value; } }

        public bool mLoadOnStart { get { return LoadOnStart; } set { LoadOnStart = value; } }

        public bool mUnloadBundle { get { return UnloadBundle; } set { UnloadBundle = value; } }

        public List<Action> mOnDone { get { return OnDone; } }

        /// <summary>Runs the waiting callbacks once, in the order they were added.</summary>
        public void NotifySubscribers()
        {
            List<Action> callbacks = new List<Action>(OnDone);
            OnDone.Clear();
            foreach (Action callback in callbacks)
                callback();
        }

        public override string ToString()
        {
            return Name + " ver " + Version;
        }
    }
}
