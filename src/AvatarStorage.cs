/*
 * Caches avatar textures by hybrid user id and allows at most one running loader per id. Callers
 * that ask while a load is running join its callback queue. Two dictionaries, id→Data and
 * loader→id, are kept in step by RegisterLoader and UnregisterLoader. On completion the texture is
 * cached before the queued callbacks run; on failure the callbacks receive a null avatar.
 */
using System;
using System.Collections.Generic;
using Garsatia.SocialManagement;
using UnityEngine;

public class AvatarStorage
{
    private CacheStorage1<Texture> mTextureCacheStorage;

    private Dictionary<string, Data> mLoadingData = new Dictionary<string, Data>();
    private Dictionary<AvatarLoader, string> mLoaders = new Dictionary<AvatarLoader, string>(); 

    public AvatarStorage(int _maxCacheCount)
    {
        // The delegate destroys each texture handed to it by the cache.
        mTextureCacheStorage = new CacheStorage1<Texture>(_maxCacheCount, delegate(Texture _data) { UnityEngine.Object.Destroy(_data); });
    }

    public void Uninit()
    {
        StopLoading();
    }

    public void Clear()
    {
        StopLoading();
        mTextureCacheStorage.ClearCache();
    }

    /// <summary>
    /// The cases, in order: a cached texture answers at once; a running load for the id queues the
    /// callback; a photo URL starts a new load; anything else answers null.
    /// </summary>
    public void Get(UserInfo _userInfo, Action<Texture> _callback)
    {
        Texture texture = null;

        AvatarLoader loader = null;

        if (mTextureCacheStorage.TryGetFromCache(_userInfo.UserId.HybridId, out texture))
        {
            _callback(texture);
        }
        else if (TryGetLoader(_userInfo.UserId.HybridId, out loader))
        {
            AddCallBack(loader, _callback);
        }
        else if (!string.IsNullOrEmpty(_userInfo.PhotoUrl))
        {
            // The loader is registered and the callback queued before LoadAvatar, because a loader
            // can fail synchronously; UnregisterLoader needs the mLoaders entry and delivers to
            // the queue.
            loader = AvatarLoader.Create(_userInfo);
            RegisterLoader(_userInfo.UserId.HybridId, loader);
            AddCallBack(loader, _callback);
            loader.LoadAvatar();
        }
        else
        {
            _callback(null);
        }
    }

    private void StopLoading()
    {
        // The keys are copied first because UnregisterLoader removes entries from mLoaders.
        var loaders = new AvatarLoader[mLoaders.Count];
        mLoaders.Keys.CopyTo(loaders, 0); 
        for (int i = 0; i < loaders.Length; ++i)
        {
            // Runs the waiting callbacks with the loader's current Avatar, then Dispose cancels
            // the loader and releases it.
            UnregisterLoader(loaders[i]);
            loaders[i].Dispose();
        }
    }

    private void AddCallBack(AvatarLoader _loader, Action<Texture> _callback)
    {
        mLoadingData[mLoaders[_loader]].mCallBacks.AddLast(_callback);
    }

    private bool TryGetLoader(string _id, out AvatarLoader _loader)
    {
        Data data = null;

        var result = mLoadingData.TryGetValue(_id, out data);

        _loader = result ? data.mLoader : null;

        return result;
    }
    
    private void RegisterLoader(string _id, AvatarLoader _avatarLoader)
    {
        var data = new Data();
        data.mLoader = _avatarLoader;
        mLoadingData[_id] = data;
        mLoaders[data.mLoader] = _id;
        data.mLoader.onComplete += OnLoaderComplete;
        data.mLoader.onFail += OnLoaderFail;
    }

    private void UnregisterLoader(AvatarLoader _loader)
    {
        _loader.onComplete -= OnLoaderComplete;
        _loader.onFail -= OnLoaderFail;

        // Each queued callback runs once with the loader's Avatar, which is null after a failure,
        // before both dictionary entries are removed.
        var id = mLoaders[_loader];

        foreach (var callback in mLoadingData[id].mCallBacks)
        {
            callback(_loader.Avatar);
        }

        mLoaders.Remove(_loader);

        mLoadingData.Remove(id);
    }

    private void OnLoaderFail(AvatarLoader _loader)
    {
        UnregisterLoader(_loader);
    }

    private void OnLoaderComplete(AvatarLoader _loader)
    {
        // Cached under the id before unregistering, since the lookup needs the mLoaders entry.
        mTextureCacheStorage.TryAddToCache(mLoaders[_loader], _loader.Avatar);
        UnregisterLoader(_loader);
    }

    private class Data
    {
        public AvatarLoader mLoader;
        public LinkedList<Action<Texture>> mCallBacks = new LinkedList<Action<Texture>>();
    }
}
