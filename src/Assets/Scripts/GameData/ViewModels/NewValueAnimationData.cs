/*
 * Mutable struct that pairs an old and a new integer with an AnimationState.
 */
namespace Assets.Scripts.GameData.ViewModels
{
    public struct NewValueAnimationData
    {
        public int OldValue;
        public int NewValue;
        public AnimationState State;
    }
}
