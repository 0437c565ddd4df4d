// Localisation: the old boot's start, once the start bundles are in.
public partial class Locale
{
    /// <summary>
    /// The old boot's start: when the resource loader has the start bundles (the key map and the
    /// language list come with them), ProcessLocaleTaskBundleReady picks the stored language.
    /// </summary>
    public void Init()
    {
        Locator.ResLoader.OnDone += OnBundlesReady;
    }

    private void OnBundlesReady(ResourceLoader loader)
    {
        loader.OnDone -= OnBundlesReady;
        new ContainerQueue(Locator.Container).AddTask(new ProcessLocaleTaskBundleReady(), true);
    }
}
