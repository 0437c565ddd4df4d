// GUI widget: a button with its caption label and background sprite.
using UnityEngine;

public class LabeledButton : MonoBehaviour
{
    [SerializeField] private UIButton mButton;
    [SerializeField] private UILabel mLabel;
    [SerializeField] private UISprite mBackground;

    public UIButton Button
    {
        get { return mButton; }
    }

    public UILabel Label
    {
        get { return mLabel; }
    }

    public UISprite Background
    {
        get { return mBackground; }
    }
}
