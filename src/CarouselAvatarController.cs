/*
 * Keeps avatar textures for the users currently shown in a carousel and pushes them to the
 * matching items. LoadAvatars compares the new item list with the loaded and loading dictionaries.
 * It destroys textures and disposes loaders for users no longer present, then starts loads for new
 * users and applies textures already loaded. Each loader's handler closures find the loader in
 * mLoadingAvatars and set the avatar on the items whose UserInfo equals the key. StopLoading only
 * stops textures from being applied, and Dispose nulls both dictionaries, which the handlers
 * check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CarouselAvatarController : IDisposable
{
    /// <summary>
    /// When true, loaded results are still stored but not applied to items. StopLoading sets it and
    /// LoadAvatars clears it.
    /// </summary>
    private bool mCantSetAvatars;
    private IEnumerable<IAvatarCarouselItem> mCachedItems;
    /// <summary>
    /// A failed load stores null here, so that user counts as loaded and is not retried.
    /// </summary>
    private Dictionary<UserInfo, Texture> mLoadedAvatars = new Dictionary<UserInfo, Texture>();
    private Dictionary<UserInfo, AvatarLoader> mLoadingAvatars = new Dictionary<UserInfo, AvatarLoader>();
    private bool mDisposed;

    public void LoadAvatars(List<IAvatarCarouselItem> _itemList, Action<UserInfo> _onAvatarDestroyed = null)
    {
        mCachedItems = _itemList;

        var users = new List<UserInfo>();

        foreach (var item in _itemList)
        {
            users.Add(item.UserInfo);
        }

        var loadedUsers = new List<UserInfo>();
        var loadingUsers = new List<UserInfo>();

        foreach (var item in mLoadedAvatars)
        {
            if (!users.Contains(item.Key))
            {
                loadedUsers.Add(item.Key);
            }
        }

        foreach (var item in mLoadingAvatars)
        {
            if (!users.Contains(item.Key))
            {
                loadingUsers.Add(item.Key);
            }
        }

        // Users no longer in the list lose their texture, and the optional callback hears about
        // each one.
        foreach (var loadedUser in loadedUsers)
        {
            UnityEngine.Object.Destroy(mLoadedAvatars[loadedUser]);
            mLoadedAvatars.Remove(loadedUser);

            if (_onAvatarDestroyed != null)
            {
                _onAvatarDestroyed(loadedUser);
            }
        }

        foreach (var loadingUser in loadingUsers)
        {
            mLoadingAvatars[loadingUser].Dispose();
            mLoadingAvatars.Remove(loadingUser);
        }

        mCantSetAvatars = false;

        TryLoadAvatars(mCachedItems);
        TrySetAvatars(mCachedItems);
    }

    private void TryLoadAvatars(IEnumerable<IAvatarCarouselItem> _itemList)
    {
        foreach (var item in _itemList)
        {
            if (!mLoadingAvatars.ContainsKey(item.UserInfo) && !mLoadedAvatars.ContainsKey(item.UserInfo))
            {
                CreateLoader(item.UserInfo);
            }
        }
    }

    private void CreateLoader(UserInfo _info)
    {
        // Users without a photo URL get no loader and no entry, so TrySetAvatars leaves their
        // items untouched.
        if (string.IsNullOrEmpty(_info.PhotoUrl))
        {
            return;
        }

        var loader = AvatarLoader.Create(_info);

        // Both are declared as null first so that each delegate can unsubscribe itself and the
        // other.
        Action<AvatarLoader> completeHandler = null;
        Action<AvatarLoader> failHandler = null;

        completeHandler = delegate(AvatarLoader _loader)
        {
            _loader.onComplete -= completeHandler;
            _loader.onFail -= failHandler;

            var keyList = new List<UserInfo>();

            // Dispose sets this to null, so a late completion returns here.
            if (mLoadingAvatars == null)
            {
                return;
            }

            foreach (var item in mLoadingAvatars)
            {
                if (item.Value == _loader)
                {
                    // When the controller has been disposed, the texture is destroyed instead of
                    // being stored.
                    if (mDisposed)
                    {
                        UnityEngine.Object.Destroy(item.Value.Avatar);
                        return;
                    }

                    keyList.Add(item.Key);
                    mLoadedAvatars[item.Key] = _loader.Avatar;

                    if (!mCantSetAvatars)
                    {
                        foreach (var carItem in mCachedItems)
                        {
                            if (carItem.UserInfo == item.Key)
                            {
                                carItem.SetAvatar(_loader.Avatar);
                            }
                        }
                    }
                }
            }

            // Keys are collected and removed after the loop because removing while enumerating the
            // dictionary would throw.
            foreach (var key in keyList)
            {
                mLoadingAvatars.Remove(key);
            }
        };

        failHandler = delegate(AvatarLoader _loader)
        {
            _loader.onComplete -= completeHandler;
            _loader.onFail -= failHandler;

            if (mLoadingAvatars == null)
            {
                return;
            }

            foreach (var item in mLoadingAvatars)
            {
                if (item.Value != null && item.Value == _loader)
                {
                    // A failure records null as the loaded avatar; the loader's entry in
                    // mLoadingAvatars is left in place.
                    mLoadedAvatars[item.Key] = null;

                    if (!mCantSetAvatars)
                    {
                        foreach (var carItem in mCachedItems)
                        {
                            if (carItem != null && carItem.UserInfo == item.Key)
                            {
                                carItem.SetAvatar(null);
                            }
                        }
                    }
                }
            }
        };

        loader.onComplete += completeHandler;
        loader.onFail += failHandler;
        // Stored before LoadAvatar so that a synchronous failure finds the loader in the
        // dictionary.
        mLoadingAvatars[_info] = loader;

        loader.LoadAvatar();
    }

    private void TrySetAvatars(IEnumerable<IAvatarCarouselItem> _itemList)
    {
        if (mCantSetAvatars)
        {
            return;
        }

        foreach (var item in _itemList)
        {
            if (mLoadedAvatars.ContainsKey(item.UserInfo))
            {
                // A stored null clears the item's avatar.
                item.SetAvatar(mLoadedAvatars[item.UserInfo]);
            }
        }
    }

    public void StopLoading()
    {
        mCantSetAvatars = true;
    }

    public void Dispose()
    {
        // Set first, so a completion raised while the loaders are being disposed destroys its
        // texture.
        mDisposed = true;

        foreach (var loader in mLoadingAvatars)
        {
            loader.Value.Dispose();
        }

        mLoadingAvatars = null;

        foreach (var avatar in mLoadedAvatars)
        {
            UnityEngine.Object.Destroy(avatar.Value);
        }

        mLoadedAvatars = null;
    }
}
