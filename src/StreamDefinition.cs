/*
 * Builds data for a shared post from a JS definition, reading description, caption, link text and
 * picture URL when each is present. A picture URL that fails the URL pattern falls back to the
 * localized appstore_picture_link string. The link starts as a fixed store page;
 * GenerateStreamLink replaces it with the app link carrying the user's social id and post id.
 */
using System.Text.RegularExpressions;
using static Helper;

public class StreamDefinition
{
	private const string FACEBOOK_APP_LINK = "https://apps.facebook.com/YOUR_FACEBOOK_APP_ID/?&sharing_network_id=5&sharing_social_id={0}&post_id={1}";

	private string mPictureUrl = string.Empty;

	/// <summary>
	/// The pattern matches a whole URL with an optional http or https scheme, a host and a path.
	/// </summary>
	private Regex mUrlExpression = new Regex("^(https?:\\/\\/)?([\\da-z\\.-]+)\\.([a-z\\.]{2,6})([\\/\\w \\.-]*)\\/?$");

	public StreamDefinition(IJSValue _streamDefinition)
	{
		// A null definition leaves every property null except the picture URL, which stays empty.
		if (_streamDefinition == null)
		{
			return;
		}

		StreamLinkUrl = "https://itunes.apple.com/ru/app/idYOUR_APPSTORE_APP_ID?mt=8";

		if (_streamDefinition.HasProperty("stream_description"))
		{
			StreamDescription = _streamDefinition["stream_description"].AsString;
		}

		if (_streamDefinition.HasProperty("stream_caption"))
		{
			StreamCaption = _streamDefinition["stream_caption"].AsString;
		}

		if (_streamDefinition.HasProperty("stream_link_text"))
		{
			StreamName = _streamDefinition["stream_link_text"].AsString;
		}

		// If this key is absent, the setter never runs, so the fallback picture is not applied and
		// the URL stays empty.
		if (_streamDefinition.HasProperty("stream_picture_cdn_url"))
		{
			StreamPictureUrl = _streamDefinition["stream_picture_cdn_url"].AsString;
		}
	}

	public string StreamDescription { get; private set; }
	public string StreamCaption { get; private set; }
	public string StreamName { get; private set; }
	public string StreamLinkUrl { get; private set; }

	public string StreamPictureUrl
	{
		get
		{
			return mPictureUrl;
		}
		private set
		{
			if (string.IsNullOrEmpty(value))
			{
				string appstorePictureLink = Locale.Instance.GetString("appstore_picture_link");
				mPictureUrl = appstorePictureLink;
			}
			else
			{
				// The pattern is anchored at both ends, so a value either matches whole or not at
				// all.
				MatchCollection urlMatches = mUrlExpression.Matches(value);
				if (urlMatches.Count == 0 || string.IsNullOrEmpty(urlMatches[0].Value))
				{
					mPictureUrl = Locale.Instance.GetString("appstore_picture_link");
				}
				else
				{
					mPictureUrl = urlMatches[0].Value;
				}
			}
		}
	}

	public void GenerateStreamLink(string _userFacebookId, string _postId)
	{
		StreamLinkUrl = string.Format(FACEBOOK_APP_LINK, _userFacebookId, _postId);
	}
}
