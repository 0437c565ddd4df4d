// Stand-in for NGUI: UILabel, a widget that shows a text.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    [SerializeField] private string mText = "";
    [SerializeField] private Font mTrueTypeFont;
    [SerializeField] private Object mFont;
    [SerializeField] private int mFontSize = 16;
    [SerializeField] private Effect mEffectStyle = Effect.None;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = value; }
    }

    public Font trueTypeFont
    {
        get { return mTrueTypeFont; }
        set { mTrueTypeFont = value; mFont = value; }
    }

    /// <summary>The font whatever its kind (a bitmap font or a dynamic font).</summary>
    public Object ambigiousFont
    {
        get { return mFont; }
        set { mFont = value; mTrueTypeFont = value as Font; }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { mEffectStyle = value; }
    }
}
