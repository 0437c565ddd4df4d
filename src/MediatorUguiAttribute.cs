// GUI framework: marks a view built on uGUI; the number is how far the
// canvas matches width (0) or height (1) when it scales.
using System;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class MediatorUguiAttribute : Attribute
{
    public MediatorUguiAttribute(float matchWidthOrHeight)
    {
        MatchWidthOrHeight = matchWidthOrHeight;
    }

    public float MatchWidthOrHeight { get; private set; }
}
