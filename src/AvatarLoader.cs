/*
 * Loads one user's avatar into a 76×76 Texture2D and reports the result through the onComplete or
 * onFail events. Create picks the concrete loader with Activator.CreateInstance on the user's
 * social network AvatarLoaderType, then sets the user and URL. The Facebook loader (and Wp, which
 * inherits it) downloads through one static shared WWW loader and accepts only image content
 * types. The GameCenter loader decodes bytes delivered by a ResourceReader. Subscribe to the
 * events before calling LoadAvatar, because some paths fail synchronously; after a failure Avatar
 * is null.
 */
using System;
using System.Collections.Generic;
using Guilds;
using Guilds.Models;
using UnityEngine;

public abstract class AvatarLoader : IDisposable
{
    /// <summary>
    /// Only the starting size of the texture; LoadImage in the subclasses resizes it to the decoded
    /// image.
    /// </summary>
    public const int SIZE = 76;

    protected string mUrl;
    protected UserInfo mUser;

    public event Action<AvatarLoader> onComplete;
    public event Action<AvatarLoader> onFail;

    /// <summary>
    /// Allocated when the loader is constructed. Dispose and DispatchFail destroy it and set it to
    /// null, and the completion handlers read null as a loader that has already been torn down.
    /// </summary>
    protected Texture2D mAvatarTexture = new Texture2D(SIZE, SIZE);

    public Texture Avatar { get { return mAvatarTexture; } }

    public UserId UserId { get { return mUser.UserId; } }

    public abstract void LoadAvatar();

    public abstract void Dispose();

    /// <summary>
    /// The texture is destroyed before onFail is raised, so listeners already see Avatar as null;
    /// AvatarStorage passes that null on to its waiting callbacks.
    /// </summary>
    protected void DispatchFail()
    {
        if (mAvatarTexture != null)
        {
            UnityEngine.Object.Destroy(mAvatarTexture);
        }

        mAvatarTexture = null;

        if (onFail != null)
        {
            onFail(this);
        }
    }

    protected void DispatchSuccess()
    {
        if (onComplete != null)
        {
            onComplete(this);
        }
    }

    /// <summary>
    /// Throws when the user has no social network or no loader type. mUser and mUrl are assigned
    /// only after construction, so subclass constructors cannot use them.
    /// </summary>
    public static AvatarLoader Create(UserInfo _userInfo)
    {
        if (_userInfo.SocialNetwork == null || _userInfo.SocialNetwork.AvatarLoaderType == null)
        {
            throw new Exception("Trying to create AvatarLoader for DEV or NONE ");
        }

        DebugLogs.D.Log("Social", string.Format("Attempt to load avatar with userid: {0} and url: {1}", _userInfo.UserId, _userInfo.PhotoUrl));

        var result = (AvatarLoader) Activator.CreateInstance(_userInfo.SocialNetwork.AvatarLoaderType);
        result.mUser = _userInfo;
        result.mUrl = _userInfo.PhotoUrl;

        return result;
    }

    /// <summary>
    /// No user is attached here, so only mUrl is set.
    /// </summary>
    public static AvatarLoader CreateCustom(string url)
    {
        return new FacebookAvatarLoader
        {
            mUrl = url
        };
    }
    public override string ToString()
    {
        return string.Format("UserId : {0}, Avatar is null : {1}, url: {2}", UserId, Avatar==null,mUrl);
    }
}

internal class FacebookAvatarLoader : AvatarLoader, IWWWAcceptor
{
    private const string CONTENT_TYPE = "content-type";


    private static readonly string[] TEXTURE_MIMETYPES = new[] { "image/png", "image/jpeg", "image/pjpeg" };

    /// <summary>
    /// A single static instance serves every Facebook and Wp loader.
    /// </summary>
    private static readonly WWWShaerdLoader mLoader = new WWWShaerdLoader(2);

    public override void LoadAvatar()
    {
        if (string.IsNullOrEmpty(mUrl))
        {
            DispatchFail();
            return;
        }

        mLoader.Load(mUrl, this);
    }

    /// <summary>
    /// Cancels the pending request for this url and acceptor pair before destroying the texture.
    /// </summary>
    public override void Dispose()
    {
        if (mLoader != null)
        {
            mLoader.CancelLoad(mUrl, this);
        }

        if (mAvatarTexture != null)
        {
            UnityEngine.Object.Destroy(mAvatarTexture);
        }

        mAvatarTexture = null;
    }

    public void ErrorHandler()
    {
        DispatchFail();
    }

    public void LoadCompleteHandler(WWW www)
    {
        // A completion that arrives after Dispose or a failure is dropped without raising any
        // event.
        if (mAvatarTexture == null)
        {
            return;
        }

        var headers = new Dictionary<string, string>();

        // Header names are lowercased so that "Content-Type" matches CONTENT_TYPE.
        foreach (var kvp in www.responseHeaders)
        {
            var key = kvp.Key.ToLower();
            headers.Add(key, kvp.Value);
        }

        // The whole header value must equal a listed type, so a value with extra parameters after
        // the type counts as a failure.
        if (!headers.ContainsKey(CONTENT_TYPE) || !Array.Exists(TEXTURE_MIMETYPES, (s => s == headers[CONTENT_TYPE])))
        {
            DispatchFail();
            return;
        }

        // Texture2D.LoadImage decodes the PNG or JPEG bytes into the existing texture and resizes
        // it.
        mAvatarTexture.LoadImage(www.bytes);
        DispatchSuccess();
    }
}

internal class GoogleAvatarLoader : AvatarLoader
{
    /// <summary>
    /// Every load fails immediately, so onFail is raised from inside LoadAvatar.
    /// </summary>
    public override void LoadAvatar()
    {
        DispatchFail();
    }

    public override void Dispose()
    {
    }

    public void ErrorHandler()
    {
    }

    public void LoadCompleteHandler(WWW www)
    {

    }
}

/// <summary>
/// Uses the Facebook download path unchanged.
/// </summary>
internal class WpAvatarLoader : FacebookAvatarLoader
{

}

internal class GCAvatarLoader : AvatarLoader
{
    private ResourceReader _reader;

    public GCAvatarLoader()
    {
        _reader = new ResourceReader();
    }

    public override void LoadAvatar()
    {
        // ConvertTexture writes into mAvatarTexture, so the callback ignores _texture and only
        // raises the events.
        _reader.Read(mUrl, (_source, _texture, _hasError) =>
        {
            if (_hasError)
            {
                DebugLogs.D.LogWarning("Common", "Error while loading GameCenter player avatar");
                DispatchFail();
            }
            else
            {
                DebugLogs.D.Log("Common", "gc avatar loaded successfully");
                DispatchSuccess();
            }
        }, ConvertTexture);
    }

    public override void Dispose()
    {
        if (mAvatarTexture != null)
        {
            UnityEngine.Object.Destroy(mAvatarTexture);
        }

        _reader.Dispose();
        _reader = null;

        mAvatarTexture = null;
    }

    /// <summary>
    /// Null or empty data, or a disposed texture, leaves the texture as it is; the texture is still
    /// returned.
    /// </summary>
    private Texture2D ConvertTexture(byte[] data)
    {
        if ((data != null) && (data.Length > 0) && (mAvatarTexture != null))
        {
            mAvatarTexture.LoadImage(data);
        }

        return mAvatarTexture;
    }
}
