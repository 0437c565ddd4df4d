// Stand-in for the Unity engine: an event without arguments whose Invoke runs its listeners in the order they were added.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        // Listeners added at run time belong to this event only: Instantiate's copy of it starts
        // without them, as in the engine. Kept outside the instance so the copy does not take them.
        private static readonly ConditionalWeakTable<UnityEvent, List<UnityAction>> sCalls = new ConditionalWeakTable<UnityEvent, List<UnityAction>>();

        public void AddListener(UnityAction call)
        {
            sCalls.GetOrCreateValue(this).Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            sCalls.GetOrCreateValue(this).Remove(call);
        }

        public void Invoke()
        {
            // A copy, so a listener may add or remove listeners while the event runs.
            foreach (UnityAction call in sCalls.GetOrCreateValue(this).ToArray())
                call();
        }
    }
}
