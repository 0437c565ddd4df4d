// Stand-in for the Unity engine: Coroutine, a routine that EngineLoop resumes when what it yielded is ready.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Runs a routine as a stack of enumerators: Step advances the top one to its next yield,
    /// nesting yielded enumerators and popping finished ones; Ready allows one step per frame, once
    /// the yielded wait is met. An exception ends the routine and logs it.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        private readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        private object mWaitFor;
        private float mResumeAt;
        private int mSteppedFrame = -1;
        internal bool mEndOfFrame;
        internal bool mDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            mStack.Push(routine);
        }

        // Ready to resume in the frame's coroutine pass (end-of-frame waits resume later, in their own pass).
        internal bool Ready
        {
            get
            {
                if (mDone || mEndOfFrame || mSteppedFrame == Time.sFrameCount) return false;
                if (mWaitFor == null) return true;
                if (mWaitFor is WaitForSeconds) return Time.sTime >= mResumeAt;
                if (mWaitFor is Coroutine) return ((Coroutine)mWaitFor).mDone;
                if (mWaitFor is AsyncOperation) return ((AsyncOperation)mWaitFor).isDone;
                if (mWaitFor is WWW) return ((WWW)mWaitFor).isDone;
                return true;
            }
        }

        // Runs the routine to its next yield; a yielded IEnumerator runs nested, at once.
        internal void Step()
        {
            mSteppedFrame = Time.sFrameCount;
            mEndOfFrame = false;
            mWaitFor = null;
            while (!mDone)
            {
                IEnumerator top = mStack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    mDone = true;
                    Debug.LogException(e);
                    return;
                }
                if (!moved)
                {
                    mStack.Pop();
                    mDone = mStack.Count == 0;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    mStack.Push((IEnumerator)current);
                    continue;
                }
                if (current is WaitForEndOfFrame) mEndOfFrame = true;
                else if (current is WaitForSeconds) mResumeAt = Time.sTime + ((WaitForSeconds)current).mSeconds;
                mWaitFor = current;
                return;
            }
        }
    }
}
