/// <summary>
/// Asks ResourceStorage for the key_map text asset and calls CallComplete when the load callback
/// runs.
/// </summary>
public class LoadLocaleKeyMapTask : ContainerAsyncTask
{
	public LoadLocaleKeyMapTask()
	{
	}

	public override void Start()
	{
		base.Start ();
		ResourceStorage.Instance.GetUnsafe<UnityEngine.TextAsset>("key_map", delegate(UnityEngine.TextAsset textAsset) {
			CallComplete();
		});
	}
}
