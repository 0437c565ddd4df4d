// The game's packs dialog: the pack on offer for the player's level, or the one named, bought through the in-app purchase service.
using System.Linq;
using UnityEngine;

public class DialogPacksMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mTitle;
    [SerializeField] private UIButton mBuyButton;
    [SerializeField] private UIButton mCloseButton;

    public PackDefinition Pack { get; private set; }

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        mEvents.Map(mCloseButton.onClick, Close);
        mEvents.Map(mBuyButton.onClick, Buy);
    }

    /// <summary>Shows the pack active for the player's level.</summary>
    public void Init()
    {
        Show(Locator.Def.PacksDefinition.GetActivePack(Locator.Player.Level));
    }

    /// <summary>Shows the pack with this type id or filter.</summary>
    public void Init(string packId)
    {
        Show(Locator.Def.PacksDefinition.Packs.FirstOrDefault(p => p.TypeId == packId || p.Filter == packId));
    }

    private void Show(PackDefinition pack)
    {
        Pack = pack;
        mTitle.text = pack == null ? string.Empty : Locale.Get(pack.TypeId);
        mBuyButton.isEnabled = pack != null && pack.IapInfos.Count > 0;
    }

    private void Buy()
    {
        if (Pack != null && Pack.IapInfos.Count > 0)
        {
            InAppPurchase.Instance.Buy(Pack.IapInfos[0]);
        }
    }
}
