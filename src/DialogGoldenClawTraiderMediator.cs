// DialogGoldenClawTraiderMediator: the golden claw trader's dialog, here its congratulations on a claw bought; closed by its button.
using UnityEngine;

public class DialogGoldenClawTraiderMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mTitleLabel;
    [SerializeField] private UILabel mTextLabel;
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

    public void InitBuyCongratulations(ClawEventModel claw)
    {
        mTitleLabel.text = Locale.Instance.GetString("claw_offer_title");
        mTextLabel.text = Locale.Instance.GetString("claw_buy_congratulations", ToolHelper.StringifyTime(claw.Definition.ClawDuration * 1000));
    }
}
