// ScreenForgeMediator: the forge's map-object screen (name, move, sell, upgrade, speed-up), whose craft and storage buttons open the armory.
using UnityEngine;
using Garsatia.Gui;

[PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(ScreenForgeMediator), "ScreenForge")]
public class ScreenForgeMediator : ScreenMapObjectMediator
{
    [SerializeField] private LabeledButton mCraftButton;
    [SerializeField] private LabeledButton mStorageButton;

    public override void Init(IMapObjectView mapObjectView)
    {
        base.Init(mapObjectView);
        // Both buttons open the same armory dialog for armor, one in craft mode and one in storage
        // mode.
        InitButton(mCraftButton, "armor_create", OnCraftClick);
        InitButton(mStorageButton, "armor_label", OnStorageClick);
    }

    private void OnCraftClick()
    {
        // The cast needs the screen's model to be a ForgeMapObjectModel. Any other model throws
        // InvalidCastException when the button is clicked.
        GuiManager.I.ShowDialog<DialogArmoryMediator>().InitCraft((ForgeMapObjectModel)MapObjectModel, ForgeItemTypes.Armor);
    }

    private void OnStorageClick()
    {
        GuiManager.I.ShowDialog<DialogArmoryMediator>().InitStorage((ForgeMapObjectModel)MapObjectModel, ForgeItemTypes.Armor);
    }
}
