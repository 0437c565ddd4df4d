// The game's texture loader widget: shows an icon, named by its resource id or fetched from a URL,
// on its UITexture.
using System.Collections;
using UnityEngine;

public class TextureLoaderMediator : MonoBehaviour
{
	public UITexture mIcon;

	public UITexture Texture
	{
		get { return mIcon; }
	}

	public void LoadTexture(string _iconId, bool _makePixelPerfect = true)
	{
		Show(Resources.Load<Texture>(_iconId), _makePixelPerfect);
	}

	public void LoadTextureFromUrl(string _url)
	{
		StartCoroutine(Download(_url));
	}

	private IEnumerator Download(string _url)
	{
		WWW www = new WWW(_url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			DebugLogs.D.LogWarning("TextureLoader", "Can't load texture " + _url + ": " + www.error);
			yield break;
		}
		Texture2D texture = new Texture2D(2, 2);
		if (texture.LoadImage(www.bytes))
		{
			texture.name = _url;
			Show(texture, true);
		}
	}

	private void Show(Texture _texture, bool _makePixelPerfect)
	{
		mIcon.mainTexture = _texture;
		if (_makePixelPerfect && _texture != null)
			mIcon.MakePixelPerfect();
	}
}
