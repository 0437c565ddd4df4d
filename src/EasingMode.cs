// Stand-in for the game's GUI framework: easing curves for DoubleAnimation.
public enum EasingMode
{
    EaseIn,
    EaseOut,
    EaseInOut
}
