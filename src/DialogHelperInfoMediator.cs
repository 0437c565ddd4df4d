// Shared help dialog: a title and a description (locale keys, or texts already translated), closed by its buttons.
using UnityEngine;

public class DialogHelperInfoMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mTitleLabel;
    [SerializeField] private UILabel mDescriptionLabel;
    [SerializeField] private UIButton mOkButton;
    [SerializeField] private UIButton mCloseButton;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        mEvents.Map(mOkButton.onClick, Close);
        mEvents.Map(mCloseButton.onClick, Close);
    }

    public void Init(string description, string title)
    {
        mDescriptionLabel.text = Locale.Instance.GetString(description);
        mTitleLabel.text = Locale.Instance.GetString(title);
    }
}
