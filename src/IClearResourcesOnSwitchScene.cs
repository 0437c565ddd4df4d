/// <summary>
/// Declares one hook, ClearResourcesOnSwitchScene, for implementers to run when scenes switch.
/// </summary>
public interface IClearResourcesOnSwitchScene
{
    void ClearResourcesOnSwitchScene();
}
