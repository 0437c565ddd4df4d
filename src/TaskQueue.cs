// Task queue: runs its tasks by priority (higher first, then in the order
// added), at most a given number at a time, and raises QueueComlete when all have finished.
using System;
using System.Collections.Generic;
using System.Linq;

public class TaskQueue
{
    /// <summary>
    /// Always at least 1, because the constructor clamps it.
    /// </summary>
    private readonly int _maxRunning;
    /// <summary>
    /// Sorted by Priority, highest first; among equal priorities the earlier task comes first.
    /// </summary>
    private readonly List<ATask> _pending = new List<ATask>();
    private readonly List<ATask> _running = new List<ATask>();
    /// <summary>
    /// _total counts tasks added since the last reset, and _finished counts those that completed or
    /// were cancelled since then; Progress is built from the two.
    /// </summary>
    private int _total;
    private int _finished;
    /// <summary>
    /// Set while Pump's loop runs, so a task that finishes during Start reaches TaskFinished, whose
    /// nested Pump returns at once instead of re-entering the loop.
    /// </summary>
    private bool _pumping;

    public event Action QueueComlete;

    public TaskQueue(int simultaneouslyRunningTasks = 1)
    {
        // A request for 0 or a negative number still allows one task at a time.
        _maxRunning = Math.Max(1, simultaneouslyRunningTasks);
    }

    public bool IsRunning { get; private set; }

    /// <summary>Share of the tasks added since the queue was last empty that have finished, 0..1.</summary>
    public float Progress
    {
        // For example, 3 tasks added and 1 finished gives 0.333; an empty queue reports 1.
        get { return _total == 0 ? 1f : (float)_finished / _total; }
    }

    public virtual void AddTask(ATask task, bool _start = false)
    {
        // Finds the first task with a strictly lower priority and inserts in front of it. With
        // priorities [5,3,3,1], adding a 3 gives index 3 and [5,3,3,3,1].
        int index = _pending.FindIndex(t => t.Priority < task.Priority);
        if (index < 0)
            _pending.Add(task);
        else
            _pending.Insert(index, task);
        _total++;
        // A queue that is already running starts the new task as soon as a slot is free; a stopped
        // queue only stores it unless _start is true.
        if (_start || IsRunning)
            Start();
    }

    public void Start()
    {
        IsRunning = true;
        Pump();
    }

    public IEnumerable<ATask> GetRunningTasks()
    {
        // Returns a copy, so callers can enumerate it while tasks finish and leave _running.
        return _running.ToList();
    }

    public void Clear()
    {
        // The running tasks are copied and unsubscribed before Stop, so any completion that Stop
        // raises never reaches TaskFinished or Pump. Clear never raises QueueComlete.
        List<ATask> running = _running.ToList();
        _running.Clear();
        _pending.Clear();
        foreach (ATask task in running)
        {
            task.OnComplete -= TaskFinished;
            task.OnCancel -= TaskFinished;
            task.Stop();
        }
        _total = _finished = 0;
        IsRunning = false;
    }

    private void TaskFinished(ATask task)
    {
        task.OnComplete -= TaskFinished;
        task.OnCancel -= TaskFinished;
        // Remove only succeeds once per task, so a task that reports both complete and cancel is
        // counted a single time.
        if (_running.Remove(task))
            _finished++;
        Pump();
    }

    private void Pump()
    {
        if (_pumping || !IsRunning)
            return;
        _pumping = true;
        try
        {
            // IsRunning is checked on every pass because a Clear made from inside a task's Start
            // stops the loop.
            while (IsRunning && _running.Count < _maxRunning && _pending.Count > 0)
            {
                ATask task = _pending[0];
                _pending.RemoveAt(0);
                _running.Add(task);
                task.OnComplete += TaskFinished;
                task.OnCancel += TaskFinished;
                task.Start();
                // If this raises OnComplete, TaskFinished runs while _pumping is set, and the loop
                // itself fills the slot that was freed.
                if (task.CompletesOnStart)
                    task.CompleteFromQueue();
            }
        }
        finally
        {
            _pumping = false;
        }
        // This check sits after the finally block, so only the outermost Pump decides that the
        // queue is done. IsRunning and the counters are reset before the handler runs, so a
        // handler that adds tasks begins a fresh count.
        if (IsRunning && _running.Count == 0 && _pending.Count == 0)
        {
            IsRunning = false;
            _total = _finished = 0;
            Action handler = QueueComlete;
            if (handler != null)
                handler();
        }
    }
}
