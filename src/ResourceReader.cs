/*
 * Reads files on a background thread and hands the results back through a timer tick. Read queues
 * a task and wakes the worker; the worker reads the bytes and queues a result; each tick drains
 * the results, runs the converter on the bytes and calls the callback. Two locks guard the two
 * queues, and the stop flag set by Dispose ends the worker loop and, once pending results are
 * delivered, the timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;


/// <summary>
/// Reader for resource in the multithreading mode
/// </summary>
public class ResourceReader : ResourceReaderStub
{
    /// <summary>
    /// Base task class
    /// </summary>
    private class Task
    {
        public Converter Converter;
        public Callback Action;
        public string Path;
    }

    /// <summary>
    /// Base Result class
    /// </summary>
    private struct Result
    {
        public bool HasError;
        public byte[] Data;
        public Callback Action;
        public Converter Converter;
    }

    private bool _stopThreadFlag;

    private readonly Timer _timer;

    private readonly Thread _reader;
    private readonly EventWaitHandle _waitHandler = new AutoResetEvent(false);
    private readonly Queue<Task> _taskQueue = new Queue<Task>();
    private readonly Queue<Result> _doneQueue = new Queue<Result>();
    private readonly object _taskLoker = new object();
    private readonly object _doneLocker = new object();

    public ResourceReader()
    {
        _reader = new Thread(Read);
        _reader.IsBackground = true;
        _reader.Start();

        _timer = Timer.Create<DummyTimer>();
        _timer.OnTick += ChekDoneTasks;
        // ChekDoneTasks runs on each tick of this timer until StopTimer detaches it.
        _timer.SetTime(float.MaxValue, 0f);
    }

    public override void Read(string path, Callback callback, Converter converter)
    {
        if (_stopThreadFlag)
        {
            throw new Exception("Call read after dispose");
        }

        lock (_taskLoker)
        {
            _taskQueue.Enqueue(new Task { Path = path, Action = callback, Converter = converter });
            // Wakes the worker if it is waiting on an empty queue.
            _waitHandler.Set();
        }
    }

    public override void Dispose()
    {
        _stopThreadFlag = true;
        _waitHandler.Set();
        // Join waits for the worker to leave its loop before the event is closed, so it never
        // waits on a closed handle.
        _reader.Join();
        _waitHandler.Close();

        // Results still queued are delivered on the next tick, which then stops the timer because
        // the stop flag is set.
        if (_doneQueue.Count == 0)
        {
            StopTimer();
        }
    }

    private void Read()
    {
        while (true)
        {
            if (_stopThreadFlag)
            {
                break;
            }

            Task task = null;
            lock (_taskLoker)
            {
                if (_taskQueue.Count > 0)
                {
                    task = _taskQueue.Dequeue();
                }
            }

            if (task == null)
            {
                _waitHandler.WaitOne();
                continue;
            }

            bool hasError = false;
            byte[] data = null;
            try
            {
                data = File.ReadAllBytes(task.Path);
            }
            catch(Exception x)
            {
                MonoBehaviour.print("Has exception while loading " + x.Message);
                // A failed read still produces a result, with HasError set and null data, so the
                // callback is called either way and the converter receives null.
                hasError = true;
            }
            lock (_doneLocker)
            {
                _doneQueue.Enqueue(new Result {HasError = hasError, Action = task.Action, Converter = task.Converter, Data = data});
            }
        }
    }
    private void StopTimer()
    {
        _timer.OnTick -= ChekDoneTasks;
        _timer.Stop();
    }

    private void ChekDoneTasks(Timer _source, float _deltaTime)
    {
        lock (_doneLocker)
        {
            while (_doneQueue.Count > 0)
            {
                Result result = _doneQueue.Dequeue();
                // The converter and callback run while _doneLocker is held, so the worker blocks
                // on queuing its next result until they return.
                result.Action(this, result.Converter(result.Data), result.HasError);
            }
        }

        if (_stopThreadFlag)
        {
            StopTimer();
        }
    }
}
