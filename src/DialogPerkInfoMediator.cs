// DialogPerkInfoMediator: the dialog listing a dragon's perks of one type (name, description, how many); closed by its button.
using System.Linq;
using UnityEngine;

public class DialogPerkInfoMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mTitleLabel;
    [SerializeField] private UILabel mPerksLabel;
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

    public void Init(DragonObjectModel dragon, string perkType)
    {
        mTitleLabel.text = dragon.Name;
        mPerksLabel.text = string.Join("\n", dragon.Perks
            .Where(perk => string.IsNullOrEmpty(perkType) || perk.Types.Contains(perkType))
            .Select(perk => perk.Description + " x" + dragon.GetPerkCount(perk.Id))
            .ToArray());
    }
}
