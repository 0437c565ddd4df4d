// Stand-in for the Unity engine: AsyncOperation, work a coroutine can wait for.
using System;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> mDone;

        internal AsyncOperation() { }

        internal AsyncOperation(Task task) { mDone = () => task.IsCompleted; }

        public bool isDone { get { return mDone == null || mDone(); } }

        public float progress { get { return isDone ? 1f : 0f; } }
    }
}
