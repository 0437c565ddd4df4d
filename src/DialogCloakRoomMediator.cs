// DialogCloakRoomMediator: the dressing room where an armour is put on a dragon; lists the player's dragons of the element asked for (or the one dragon given); closed by its button.
using System.Linq;
using UnityEngine;

public class DialogCloakRoomMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mTitleLabel;
    [SerializeField] private UILabel mDragonsLabel;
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

    public void Init(int armorItemId, DragonObjectModel dragon, int element)
    {
        mTitleLabel.text = Locale.Instance.GetString("armor_craft_process__ready_button");
        var dragons = dragon != null ? new[] { dragon }.ToList() : Locator.GlobalModel.ModelsPool.AllOwnedDragonsOfElements(element);
        mDragonsLabel.text = string.Join("\n", dragons.Select(d => d.Name).ToArray());
    }
}
