// Shared dialog: "please wait" with a message, closed by its opener.
using UnityEngine;

public class DialogWaitMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mTextLabel;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public void Init(string text)
    {
        mTextLabel.text = text;
    }
}
