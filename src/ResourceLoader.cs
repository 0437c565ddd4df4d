// ResourceLoader: the persistent object that loads the game's bundles through the
// resource manager the config names (CDN, local or remote), hands their assets to the resource
// storage and reports when the start bundles are in, or failed.
using System;
using System.Collections.Generic;
using PriteRen.Loading;
using UnityEngine;

public class ResourceLoader : MonoBehaviour, IServiceBase
{
    private const int QueueSize = 4;

    /// <summary>The bundle entry under the names the old loading queue (root ResourceQueue, LocalResourceLoader) uses;
    /// only its WWW request is its own.</summary>
    public class OneRes : PriteRen.Loading.OneRes
    {
        public List<string> mResToLoad { get { return ResToLoad; } }
        public WWW mResBundle;
    }

    public event Action<ResourceLoader> OnDone;
    public event Action<ResourceLoader> OnFailed;
    public event Action<TaskQueue> InitDone;

    private IServiceContainer mContainer;
    private PriteRen.Loading.ResourceManager mManager;
    private AResourceQueue mQueue;
    private TaskQueue mTaskQueue;
    private readonly Queue<PriteRen.Loading.OneRes> mWaiting = new Queue<PriteRen.Loading.OneRes>();
    private int mLoading;
    private bool mListed;

    public bool IsDisposed { get; private set; }

    public void SetContainer(IServiceContainer container)
    {
        mContainer = container;
    }

    public void OnContainerSet()
    {
    }

    void Awake()
    {
        Locator.ResLoader = this;
    }

    /// <summary>Creates the manager and queue for the configured loader type; an earlier pair is dropped.</summary>
    public void Init()
    {
        Uninit();
        IServiceContainer container = mContainer ?? Locator.Container;
        if (Config.Instance.UseCDN)
        {
            mManager = new PriteRen.Loading.CDN.ResourceManagerCdn(container);
            mQueue = new PriteRen.Loading.CDN.ResourceQueue(QueueSize, container);
        }
        else if (Config.Instance.UseLocalAssets)
        {
            mManager = new PriteRen.Loading.Local.ResourceManagerLocal(container);
            mQueue = new PriteRen.Loading.Local.ResourceQueue(QueueSize);
        }
        else
        {
            mManager = new PriteRen.Loading.Remote.ResourceManagerRemote(container);
            mQueue = new PriteRen.Loading.Remote.ResourceQueue(QueueSize, container);
        }
        mQueue.OnLoaded += OnBundleLoaded;
        mQueue.OnFailed += Fail;
    }

    public void Uninit()
    {
        if (mManager != null)
            mManager.UnInit();
        if (mQueue != null)
            mQueue.Uninit();
        mManager = null;
        mQueue = null;
        mWaiting.Clear();
        mLoading = 0;
        mListed = false;
    }

    /// <summary>Starts loading: the manager reads its manifest and content list, then the start bundles load.</summary>
    public void SetTaskQueue(TaskQueue taskQueue)
    {
        mTaskQueue = taskQueue;
        if (mManager == null)
            Init();
        mManager.OnInitDone += OnManagerInitDone;
        mManager.OnError += Fail;
        mManager.Init();
    }

    public void ResetOnInitDoneCallbacks()
    {
        InitDone = null;
    }

    public void RemoveAllListeners()
    {
        OnDone = null;
        OnFailed = null;
        InitDone = null;
    }

    void Update()
    {
        if (mQueue == null)
            return;
        while (mWaiting.Count > 0 && mQueue.FreeSpace > 0)
        {
            PriteRen.Loading.OneRes res = mWaiting.Dequeue();
            if (!mQueue.StartLoadingBundle(res, res.Crc))
                mLoading--;
        }
        mQueue.Update();
        if (mListed && mLoading == 0 && mWaiting.Count == 0)
            Done();
    }

    void OnDestroy()
    {
        Uninit();
        IsDisposed = true;
    }

    private void OnManagerInitDone(List<PriteRen.Loading.OneRes> loadOnStart)
    {
        foreach (PriteRen.Loading.OneRes res in loadOnStart)
            mWaiting.Enqueue(res);
        mLoading = loadOnStart.Count;
        mListed = true;
        if (InitDone != null)
            InitDone(mTaskQueue);
    }

    private void OnBundleLoaded(PriteRen.Loading.OneRes res)
    {
        mLoading--;
        // The assets the content list names in the bundle are handed to the resource storage.
        foreach (PriteRen.AssetInfo asset in mManager.GetResourcesNamesFromBundle(res.Name))
            ResourceStorage.Instance.AddResources(asset.Name, res.ResBundle.AssetBundle.Load(asset.Name, typeof(UnityEngine.Object)));
        res.NotifySubscribers();
    }

    private void Done()
    {
        mListed = false;
        mTaskQueue = null;
        if (OnDone != null)
            OnDone(this);
    }

    private void Fail()
    {
        mListed = false;
        mTaskQueue = null;
        mWaiting.Clear();
        if (OnFailed != null)
            OnFailed(this);
    }
}
