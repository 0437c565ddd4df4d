/*
 * Shares downloads by URL. Load queues each acceptor under its URL, and TryLoad starts a WWW for a
 * URL not yet in flight while fewer than mMaxLoadres requests run. A timer tick polls the running
 * requests, hands each finished or failed one to every acceptor waiting on its URL, drops it, and
 * tries to start the next. CancelLoad removes one acceptor and abandons the URL once none remain.
 */
using System.Collections.Generic;
using UnityEngine;

internal class WWWShaerdLoader
{
    /// <summary>
    /// Keyed by URL; a key stays until its request ends or its last acceptor cancels, so repeated
    /// Loads of one URL share a single request.
    /// </summary>
    Dictionary<string, List<IWWWAcceptor>> mToLoad = new Dictionary<string, List<IWWWAcceptor>>();
    List<WWW> mPool = new List<WWW>();
    DummyTimer mTimer;
    int mMaxLoadres;

    public WWWShaerdLoader(int _maxLoadres) {
        mMaxLoadres = _maxLoadres;
    }

    public void Load(string _url, IWWWAcceptor _acceptor) {
        List<IWWWAcceptor> acceptors;
        if (mToLoad.TryGetValue(_url, out acceptors) == false) {
            acceptors = new List<IWWWAcceptor>();
            mToLoad.Add(_url, acceptors);
        }
        acceptors.Add(_acceptor);
        TryLoad();
    }

    void TryLoad() {
        // Starts at most one request per call.
        if (mPool.Count < mMaxLoadres && mToLoad.Count > 0) {
            var url = FindUnloadedUrl();
            // Empty means every queued URL already has a request running.
            if (url != string.Empty) {
                if (mTimer == null) {
                    mTimer = Timer.Create<DummyTimer>();
                }
                mPool.Add(new WWW(url));
                // Removing the handler first keeps TickHandler attached only once, however many
                // requests start.
                mTimer.OnTick -= TickHandler;
                mTimer.OnTick += TickHandler;
            }
        }
    }

    string FindUnloadedUrl() {
        string ret = string.Empty;
        if (mPool.Count == 0) {
            foreach (var x in mToLoad) {
                return x.Key;
            }
        }
        foreach (var x in mToLoad) {
            bool loading = false;
            foreach (var y in mPool) {
                if (y.url == x.Key) {
                    loading = true;
                    break;
                }
            }
            if (!loading) {
                return x.Key;
            }
        }
        return ret;
    }

    void TickHandler(Timer _timer, float _time) {
        bool loaded = false;
        // Walks backward so removals don't shift entries not yet visited.
        for (int i = mPool.Count - 1; i >= 0; --i) {
            var www = mPool[i];
            bool hasError = www.error != null;
            if (www.isDone || hasError) {
                mToLoad[www.url].ForEach(acceptor => {
                    if (hasError) {
                        acceptor.ErrorHandler();
                    } else {
                        acceptor.LoadCompleteHandler(www);
                    }
                });
                mToLoad.Remove(www.url);
                mPool.Remove(www);
                loaded = true;
            }
        }
        // With nothing in flight, the timer is stopped and dropped; TryLoad creates a fresh one
        // next time.
        if (mPool.Count == 0) {
            mTimer.Stop();
            mTimer.OnTick -= TickHandler;
            mTimer = null;
        }
        if (loaded) {
            TryLoad();
        }
    }


    public void CancelLoad(string _url, IWWWAcceptor acceptor) {
        List<IWWWAcceptor> toAcceptors;
        if (mToLoad.TryGetValue(_url, out toAcceptors)) {
            toAcceptors.Remove(acceptor);
            if (toAcceptors.Count == 0) {
                mToLoad.Remove(_url);
                for (int i = 0; i < mPool.Count; i++) {
                    var www = mPool[i];
                    if (www.url == _url) {
                        mPool.RemoveAt(i);
                    }
                }
                TryLoad();
            }
        }
    }
}
