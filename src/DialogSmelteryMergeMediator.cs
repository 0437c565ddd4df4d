// DialogSmelteryMergeMediator: the smeltery's armour fusion dialog, opened for the smeltery's map view; closed by its button.
using UnityEngine;

public class DialogSmelteryMergeMediator : GuiMediatorBaseViewModel<DialogViewModel>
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

    public void Init(IMapObjectView mapObjectView)
    {
        mTitleLabel.text = mapObjectView.Model.Definition.Name;
    }
}
