// Stand-in for the Unity engine: an event with one argument whose Invoke runs its listeners in the order they were added.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEvent<T0>
    {
        // As in UnityEvent: Instantiate's copy starts without the run-time listeners.
        private static readonly ConditionalWeakTable<UnityEvent<T0>, List<UnityAction<T0>>> sCalls = new ConditionalWeakTable<UnityEvent<T0>, List<UnityAction<T0>>>();

        public void AddListener(UnityAction<T0> call)
        {
            sCalls.GetOrCreateValue(this).Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            sCalls.GetOrCreateValue(this).Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in sCalls.GetOrCreateValue(this).ToArray())
                call(arg0);
        }
    }
}
