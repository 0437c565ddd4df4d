// Arena avatar loader: downloads league players' avatar pictures once each and
// hands them to OnAvatarLoaded (user id, picture; null when the download failed).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DLFSocialAvatarLoader : MonoBehaviour
{
    public Action<string, Texture> OnAvatarLoaded;

    /// <summary>
    /// Holds only avatars that downloaded and decoded. A failed user is downloaded again on the
    /// next Load.
    /// </summary>
    private readonly Dictionary<string, Texture> mAvatars = new Dictionary<string, Texture>();

    /// <summary>
    /// A cached avatar is reported at once, inside this call. An empty url reports null at once.
    /// Otherwise the result arrives later from the coroutine. Two Loads for the same user before
    /// the first finishes start two downloads.
    /// </summary>
    public void Load(string userId, string url)
    {
        Texture avatar;
        if (mAvatars.TryGetValue(userId, out avatar))
            Loaded(userId, avatar);
        else if (!string.IsNullOrEmpty(url))
            StartCoroutine(Download(userId, url));
        else
            Loaded(userId, null);
    }

    private IEnumerator Download(string userId, string url)
    {
        WWW request = new WWW(url);
        yield return request;
        Texture2D avatar = null;
        if (string.IsNullOrEmpty(request.error))
        {
            // The 2x2 size is only a starting size, because LoadImage resizes the texture to the
            // decoded image.
            avatar = new Texture2D(2, 2);
            // Bytes that fail to decode give a null avatar, and nothing is cached.
            if (avatar.LoadImage(request.bytes))
                mAvatars[userId] = avatar;
            else
                avatar = null;
        }
        Loaded(userId, avatar);
    }

    private void Loaded(string userId, Texture avatar)
    {
        if (OnAvatarLoaded != null)
            OnAvatarLoaded(userId, avatar);
    }
}
