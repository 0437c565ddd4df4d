// Tutorial hint dialog: the hint box with its text, placed at an absolute position plus an offset.
using UnityEngine;

public class DialogTutorialInfoMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mTextLabel;
    private Vector2 mOffset;
    private Vector2 mOffsetAbsolute;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public Vector2 Offset
    {
        get { return mOffset; }
        set { mOffset = value; Place(); }
    }

    public Vector2 OffsetAbsolute
    {
        get { return mOffsetAbsolute; }
        set { mOffsetAbsolute = value; Place(); }
    }

    public void SetText(string text)
    {
        mTextLabel.text = text;
    }

    private void Place()
    {
        transform.localPosition = new Vector3(mOffsetAbsolute.x + mOffset.x, mOffsetAbsolute.y + mOffset.y, transform.localPosition.z);
    }
}
