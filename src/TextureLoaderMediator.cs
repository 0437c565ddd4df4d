using System.Collections;
using UnityEngine;

/// <summary>
/// Puts an icon texture on its UITexture: by resource id from the ResourceStorage (a missing icon
/// leaves the texture empty) or downloaded from a URL.
/// </summary>
public class TextureLoaderMediator : MonoBehaviour
{
    [SerializeField]
    public UITexture mIcon;

    private int mRequest;

    public UITexture Texture
    {
        get { return mIcon; }
    }

    public string TextureId { get; private set; }

    public void LoadTexture(string textureId, bool makePixelPerfect = true)
    {
        mRequest++;
        TextureId = textureId;
        ResourceStorage.Instance.GetUnsafe<Texture>(textureId, texture => SetTexture(texture, makePixelPerfect));
    }

    public void LoadTextureFromUrl(string url)
    {
        TextureId = url;
        StartCoroutine(Download(url, ++mRequest));
    }

    private IEnumerator Download(string url, int request)
    {
        WWW www = new WWW(url);
        yield return www;
        // A later LoadTexture or LoadTextureFromUrl wins over this one.
        if (request == mRequest && string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(www.bytes);
            SetTexture(texture, true);
        }
    }

    private void SetTexture(Texture texture, bool makePixelPerfect)
    {
        mIcon.mainTexture = texture;
        if (makePixelPerfect && texture != null)
        {
            mIcon.MakePixelPerfect();
        }
    }
}
