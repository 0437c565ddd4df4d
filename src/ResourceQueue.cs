/*
 * Downloads asset bundles through WWW and tracks each in-flight load until it succeeds or runs out
 * of retries. StartLoadingBundle or InsertLoadingBundle adds an entry to mCurrent. Update, called
 * repeatedly, checks each entry and moves successes to mLoaded, then hands them to mOnLoaded or
 * unloads them. Failures wait out a growing delay before the download restarts. Once failures
 * reach mMaxFails, the entry is dropped and OnFailed is raised if it has subscribers. Uninit
 * releases every WWW still held and clears both lists.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Object = UnityEngine.Object;

public class ResourceQueue
{
    public event Action OnFailed;
    /// <summary>
    /// Retry delays in seconds, indexed by the current failure count; the array's length, 6, also
    /// sets mMaxFails.
    /// </summary>
    private readonly float[] mRetryPauses = new[]
    {
        1.0f, 2.0f, 4.0f, 8.0f, 16.0f, 32.0f
    };

    /// <summary>
    /// Per-bundle load state. mFailsCount picks the retry delay, and mWaitingForRetry with
    /// mWaitTime keep an entry out of checking until that delay passes. mNoCache marks a WWW the
    /// caller supplied, and mForceReload asks the next retry to clear the caches first.
    /// </summary>
    class ResToLoad
    {
        public int mFailsCount;
        public float mStartTime;
        public bool mWaitingForRetry;
        public float mWaitTime;
        public bool mNoCache;
        public bool mForceReload;

        public ResToLoad(ResourceLoader.OneRes _toLoad)
        {
            Resource = _toLoad;
        }

        public ResourceLoader.OneRes Resource { get; private set; }
    }

    private List<ResToLoad> mCurrent = new List<ResToLoad>();

    /// <summary>
    /// Receives each successful resource and takes over its WWW; when no handler is set, Update
    /// unloads and disposes the WWW instead.
    /// </summary>
    public Action<ResourceLoader.OneRes> mOnLoaded;
    private List<ResToLoad> mLoaded = new List<ResToLoad>();
    private int mMaxFails;
    private int mQueueSize;

    public ResourceQueue(int _queueSize)
    {
        mQueueSize = _queueSize;
        mMaxFails = mRetryPauses.Length;
    }

    public int Count
    {
        get { return mCurrent == null ? 0 : mCurrent.Count; }
    }

    /// <summary>
    /// Neither add method checks this value, so it goes below zero when more loads are queued than
    /// mQueueSize.
    /// </summary>
    public int FreeSpace
    {
        get
        {
            return mQueueSize - Count;
        }
    }

    /// <summary>
    /// A negative mVersion downloads without the cache; otherwise the cached copy for that version
    /// is used, checked against _crc only when _crc is non-zero. Returns false, with nothing
    /// queued, when GetBundleUrl gives an empty URL.
    /// </summary>
    public bool StartLoadingBundle(ResourceLoader.OneRes _resource, uint _crc = 0)
    {
        string url = GetBundleUrl(_resource.mName, _resource.mVersion);
        Debug.Log(url + " start loading");
        if (string.IsNullOrEmpty(url))
            return false;
        mCurrent.Add(new ResToLoad(_resource) { mStartTime = Time.time });

        if (_resource.mVersion < 0)
        {
            _resource.mResBundle = new WWW(url);
            
        }
        else
        {
            _resource.mResBundle = _crc == 0 ? WWW.LoadFromCacheOrDownload(url, _resource.mVersion) : WWW.LoadFromCacheOrDownload(url, _resource.mVersion, _crc);
        }
        return true;
    }

    /// <summary>
    /// The caller must have already started mResBundle. The entry is marked mNoCache, so Update
    /// also accepts readable text instead of requiring an asset bundle.
    /// </summary>
    public bool InsertLoadingBundle(ResourceLoader.OneRes _resource)
    {
        Debug.Log(_resource.mResBundle.url + " start loading");

        mCurrent.Add(new ResToLoad(_resource) { mStartTime = Time.time, mNoCache = true});
        return true;
    }

    /// <summary>
    /// Attaches a completion callback to an in-flight load with that bundle name and adds _resName
    /// to its requested list once; returns false when no current entry matches.
    /// </summary>
    public bool AddListener(string _name, string _resName, Action _onDone)
    {
        foreach (var resource in mCurrent)
        {
            if (resource != null && resource.Resource.mName == _name)
            {
                resource.Resource.mOnDone.Add(_onDone);
                if (false == string.IsNullOrEmpty(_resName) && false == resource.Resource.mResToLoad.Contains(_resName))
                {
                    resource.Resource.mResToLoad.Add(_resName);
                }
                return true;
            }
        }

        return false;
    }

    public void Update()
    {
        for (int i = 0; i < mCurrent.Count; ++i)
        {
            var current = mCurrent[i];
            if (current == null)
                continue;

            if (current.mWaitingForRetry)
            {
                CheckRetryTime(current);
                continue;
            }

            // CheckLoading returns false both while downloading and after handling an error, so
            // only finished downloads get past here.
            if (!CheckLoading(current))
                continue;

            bool assetException = false;
            try
            {
                // The temporary log callback forwards every message to the logger. An "is not a
                // valid asset bundle" error logged while assetBundle is read counts as a failure
                // and makes the next retry clear the caches.
                Application.RegisterLogCallback((_msg, _trace, _type) =>
                {
                    Locator.Container.Use<ILoggerEx>().LogHandler(_msg, _trace, _type);
                    if(_type == LogType.Error || _type == LogType.Exception)
                    {
                        if (_msg.Contains("is not a valid asset bundle"))
                        {
                            Locator.Container.Use<ILoggerEx>().LogHandler("catched invalid asset bundle error", string.Empty, LogType.Log);
                            current.mForceReload = true;
                            assetException = true;
                        }
                    }
                });

                var b = current.Resource.mResBundle.assetBundle;
                if(!current.mNoCache && b == null)
                {
                    assetException = true;
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("Exception on bundle extract : \n" + e.Message);
                assetException = true;
            }
            finally
            {
                Locator.Updater.RegisterLogHandler();
            }
            
            if(assetException)
            {
                LoadingFailed(current);
            }
            else
                if(current.mNoCache)
                {
                    // A mNoCache entry fails only when its text is missing or flagged by
                    // GetWWWText and it also has no asset bundle; either readable text or a bundle
                    // counts as success.
                    string error = null;
                    string text = ResourceHelper.GetWWWText(current.Resource.mResBundle, out error);
                    bool needToReload = text == null || error != null;
                    if(error != null)
                        Debug.LogError("wrong bundle loading: " + error);
                    if(needToReload && current.Resource.mResBundle.assetBundle == null)
                    {
                        LoadingFailed(current);
                    }
                    else
                    {
                        LoadingSuccessfull(current);
                    }
                }
                else
                {
                    LoadingSuccessfull(current);
                }
        }

        if (mLoaded.Count > 0)
        {
            // Each finished entry leaves mCurrent before its handler runs, and the loop ends once
            // mLoaded is empty.
            while (mLoaded.Count > 0)
            {
                ResToLoad finished = mLoaded[0];
                mCurrent.Remove(finished);

                if (mOnLoaded != null)
                {
                    mOnLoaded(finished.Resource);
                }
                else
                {
                    if (finished.Resource.mResBundle.assetBundle != null)
                        finished.Resource.mResBundle.assetBundle.Unload(true);

                    finished.Resource.mResBundle.Dispose();
                    finished.Resource.mResBundle = null;
                }

                if (mLoaded.Contains(finished))
                    mLoaded.Remove(finished);
            }
        }

        //  debugging
        if (mCurrent.Count == 0)
            DevelopmentLogger.Instance.Log("Resource queue is empty. Bundle loading finished");
    }

    private void LoadingSuccessfull(ResToLoad _res)
    {
        Debug.Log(_res.Resource.mResBundle.url + " loaded in " + (Time.time - _res.mStartTime) + " seconds.");
        mLoaded.Add(_res);
    }

    /// <summary>
    /// Loaded entries have their bundle unloaded together with its objects and their WWW disposed.
    /// In-flight entries are disposed and lose their pending callbacks, and then both lists are
    /// emptied.
    /// </summary>
    public void Uninit()
    {
        if (mLoaded != null && mLoaded.Count > 0)
        {
            foreach (var loadedResource in mLoaded)
            {
                if (loadedResource.Resource.mResBundle != null)
                {
                    if (loadedResource.Resource.mResBundle.assetBundle != null)
                        loadedResource.Resource.mResBundle.assetBundle.Unload(true);

                    loadedResource.Resource.mResBundle.Dispose();
                    loadedResource.Resource.mResBundle = null;
                }
            }
            mLoaded.Clear();
        }
        foreach (var resource in mCurrent)
        {
            if (resource != null)
            {
                if (resource.Resource.mResBundle != null)
                {
                    Debug.Log("Uninited current www loading: " + resource.Resource.mResBundle.url);
                    if (resource.Resource.mResBundle.isDone && !string.IsNullOrEmpty(resource.Resource.mResBundle.error) &&
                        resource.Resource.mResBundle.assetBundle != null)
                    {
                        resource.Resource.mResBundle.assetBundle.Unload(true);
                    }
                    resource.Resource.mResBundle.Dispose();
                    resource.Resource.mResBundle = null;
                }
                if (resource.Resource.mOnDone != null)
                {
                    resource.Resource.mOnDone.Clear();
                }
            }
        }
        mCurrent.Clear();
    }

    private bool CheckLoading(ResToLoad _current)
    {
        if (_current != null)
        {
            // A "CRC Mismatch" error restarts the download for the same version without a CRC and
            // does not count as a failure; any other error goes through LoadingFailed.
            if (!string.IsNullOrEmpty(_current.Resource.mResBundle.error))
            {
                Debug.LogWarning(_current.Resource.mResBundle.error);
                if (_current.Resource.mResBundle.error.Contains("CRC Mismatch"))
                {
                    _current.Resource.mResBundle = WWW.LoadFromCacheOrDownload(_current.Resource.mResBundle.url, _current.Resource.mVersion);
                    return false;
                }
                else
                {
                    LoadingFailed(_current);
                    return false;
                }
            }

            if (!_current.Resource.mResBundle.isDone)
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Example: after the first failure mFailsCount is 1, so the entry waits mRetryPauses[1], which
    /// is 2 seconds; failures 1 to 5 wait 2, 4, 8, 16 and 32 seconds.
    /// </summary>
    private void RetryLoad(ResToLoad _current)
    {
        _current.mWaitingForRetry = true;
        _current.mWaitTime = Time.time + mRetryPauses[_current.mFailsCount];
    }

    private void CheckRetryTime(ResToLoad _current)
    {
        if (_current == null)
            return;

        // The old WWW is kept in www because the new request reads its URL, and it is disposed
        // only after the replacement exists. A forced reload wipes Unity's cache and the device
        // cache, then downloads the versioned copy again; otherwise the plain URL is fetched
        // without the cache.
        if (Time.time >= _current.mWaitTime)
        {
            var www = _current.Resource.mResBundle;
            if(_current.mForceReload)
            {
                Debug.Log("Cleaning cache due to broken bundle error");
                Caching.CleanCache();
                Locator.DeviceBridge.ClearDeviceCache();
                _current.mForceReload = false;
                _current.Resource.mResBundle = WWW.LoadFromCacheOrDownload(_current.Resource.mResBundle.url, _current.Resource.mVersion);
            }
            else
            {
                _current.Resource.mResBundle = new WWW(_current.Resource.mResBundle.url);
            }
            www.Dispose();
            _current.mWaitingForRetry = false;
        }
    }

    private void LoadingFailed(ResToLoad _current)
    {
        if (_current == null)
            return;

        ++_current.mFailsCount;

        // At the sixth failure retries stop; the entry is removed and OnFailed raised only when
        // OnFailed has subscribers.
        if (_current.mFailsCount >= mMaxFails)
        {
            Debug.Log("Last attempt failed");
            if(OnFailed != null)
            {
                Debug.LogError(string.Format("Retrying ({0} of {1}) '{2}', error = {3}", _current.mFailsCount, mMaxFails,
                    _current.Resource.mResBundle.url, _current.Resource.mResBundle.error));
                mCurrent.Remove(_current);
                OnFailed.Invoke();
            }

        }
        else
        {
            Debug.LogWarning(string.Format("Retrying ({0} of {1}) retry delay = {2} '{3}'", _current.mFailsCount, mMaxFails,
                mRetryPauses[_current.mFailsCount - 1], _current.Resource.mResBundle.url));
            RetryLoad(_current);
        }
    }

    /// <summary>
    /// Without the CDN, the URL is BaseURL plus the name. With the CDN, the version goes between
    /// the first two dot-separated parts: "ui.unity3d" at version 5 gives CdnURL + "ui.5.unity3d".
    /// A name with no dot gives an empty string, and any parts after the second are dropped.
    /// </summary>
    public static string GetBundleUrl(string _name, int _version)
    {
        if(!Config.Instance.UseCDN)
        {
            Debug.Log(Config.Instance.BaseURL + _name);
            return Config.Instance.BaseURL + _name;
        }

        string firstPart = Config.Instance.CdnURL;
        string[] splitted = _name.Split('.');
        string version = _version.ToString();
        if (splitted.Length < 2)
            return string.Empty;
        return firstPart + splitted[0] + '.' + version + '.' + splitted[1];
    }
}
