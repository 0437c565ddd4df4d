/// <summary>
/// Scene loading states; the zero default is None, then Loading, Loaded and Fail.
/// </summary>
public enum LoadingSceneSate
{
	None,
	Loading,
	Loaded,
	Fail,
}
