/*
 * Two-state animation flag; Non is the zero value, so it is the default.
 */
namespace Assets.Scripts.GameData.ViewModels
{
    public enum AnimationState
    {
        Non,
        StartAnimation
    }
}
