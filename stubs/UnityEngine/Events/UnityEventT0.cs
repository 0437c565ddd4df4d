// Stand-in for the Unity engine: an event with one argument whose Invoke runs its listeners in the order they were added.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> mCalls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            mCalls.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            mCalls.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in mCalls.ToArray())
                call(arg0);
        }
    }
}
