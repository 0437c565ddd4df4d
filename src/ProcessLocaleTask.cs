/*
 * An async task that requests the "key_map" text asset and completes once the callback fires,
 * without reading the asset.
 */
using UnityEngine;

public class ProcessLocaleTask : ContainerAsyncTask
{
    public override void Start()
    {
        base.Start();

        ResourceStorage.Instance.Get<TextAsset>("key_map", this, textAsset =>
        {
            CallComplete();
        }, false);
    }
}
