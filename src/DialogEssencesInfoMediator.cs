// DialogEssencesInfoMediator: the info dialog of an essence, by its name; closed by its button.
using UnityEngine;

public class DialogEssencesInfoMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mTitleLabel;
    [SerializeField] private UIButton mCloseButton;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        mEvents.Map(mCloseButton.onClick, Close);
    }

    public void Init(string essenceName)
    {
        mTitleLabel.text = essenceName;
    }
}
