// Async manager: work handed over from other threads (Post) runs on the
// main thread at the scene updater's next Update.
using System;
using System.Collections.Generic;

public class AsyncMgr
{
    private readonly Queue<Action> mActions = new Queue<Action>();

    public static readonly AsyncMgr Instance = new AsyncMgr();

    public void Post(Action action)
    {
        lock (mActions)
            mActions.Enqueue(action);
    }

    public void Update()
    {
        while (true)
        {
            Action action;
            lock (mActions)
            {
                if (mActions.Count == 0)
                    return;
                action = mActions.Dequeue();
            }
            action();
        }
    }
}
