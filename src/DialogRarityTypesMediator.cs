// DialogRarityTypesMediator: the shop's info dialog naming the rarity grades, lowest first; closed by its button.
using System;
using System.Linq;
using UnityEngine;

public class DialogRarityTypesMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mRaritiesLabel;
    [SerializeField] private UIButton mCloseButton;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        mEvents.Map(mCloseButton.onClick, Close);
        mRaritiesLabel.text = string.Join("\n", Enum.GetValues(typeof(Rarity)).Cast<Rarity>()
            .Where(r => r != Rarity.Undefined)
            .Select(r => Locale.Instance.GetString("rarity_" + r.ToString().ToLowerInvariant())).ToArray());
    }
}
