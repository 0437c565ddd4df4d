using UnityEngine;

/// <summary>
/// classes using this interface won't perform Update upon MonoBehaviour.Update, but indirectly
/// together will all other IGuiDrawable
/// </summary>
public interface IGuiDrawable
{
    /// <summary>
    /// Draw this instance; no Time.deltaTime can be performed here, as this code can be executed _multiple_ times-
    /// per frame, and also not at all
    /// </summary>
    void OnGui();
}
