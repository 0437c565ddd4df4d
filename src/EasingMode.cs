// GUI framework: easing curves for DoubleAnimation.
public enum EasingMode
{
    EaseIn,
    EaseOut,
    EaseInOut
}
