using UnityEngine;

/// <summary>
/// NGUI button whose background takes one of the game's button colours and whose label holds its
/// text. A colour set through CurrentColor shows on the next frame, or at once with UpdateImmidiate.
/// </summary>
public class ColoredButton : UIButton
{
    public enum ButtonColors
    {
        GREEN,
        RED,
    }

    [SerializeField]
    protected UILabel mLabel;
    [SerializeField]
    protected UISprite mBackground;
    [SerializeField]
    private ButtonColors mCurrentColor = ButtonColors.GREEN;

    private bool mColorDirty = true;

    public ButtonColors CurrentColor
    {
        get { return mCurrentColor; }
        set
        {
            mCurrentColor = value;
            mColorDirty = true;
        }
    }

    public string Text
    {
        get { return mLabel.text; }
        set { mLabel.text = value; }
    }

    /// <summary>Paints the background (the tween target's widget when none is wired) now.</summary>
    public void UpdateImmidiate()
    {
        mColorDirty = false;
        UIWidget background = mBackground;
        if (background == null && tweenTarget != null)
        {
            background = tweenTarget.GetComponent<UIWidget>();
        }
        if (background != null)
        {
            background.color = mCurrentColor == ButtonColors.RED ? Color.red : Color.green;
        }
    }

    protected virtual void Update()
    {
        if (mColorDirty)
        {
            UpdateImmidiate();
        }
    }
}
