/// <summary>
/// Loads the text asset named common_ plus the current language shortcut, such as common_en for en,
/// and completes when the load callback runs.
/// </summary>
public class LoadSelectedLocaleStringsTask : ContainerAsyncTask
{
	public LoadSelectedLocaleStringsTask()
	{
	}

	public override void Start()
	{
		base.Start ();
		string key = "common_" + Locale.Instance.GetCurrentLanguageShortcut(Container);
		ResourceStorage.Instance.GetUnsafe<UnityEngine.TextAsset>(key, delegate(UnityEngine.TextAsset content) {
			CallComplete();
		});
	}
}
