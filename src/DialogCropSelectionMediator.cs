// DialogCropSelectionMediator: one button per crop the farm grows, with its name and cost; a click plants it if the player can pay.
using Assets.Scripts.GameData.ViewModels;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(DialogCropSelectionMediator), "DialogCropSelection")]
public class DialogCropSelectionMediator : View<DialogCropSelectionViewModel>
{
    [SerializeField] private UIGrid mGrid;
    [SerializeField] private UIButton mCropButtonSample;
    [SerializeField] private UIButton mCloseButton;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        Events.Map(mCloseButton.onClick, Close);
    }

    public void Init(FarmMapObjectModel farm, string cropTypeId = null)
    {
        // The view model is initialised first, because the loop below calls its GetEventId,
        // CropCost and CropCostValueType for each crop.
        ViewModel.Init(farm, cropTypeId);
        // The cast throws if the farm's definition is not a FarmDefinition.
        var definition = (FarmDefinition)farm.Definition;
        // The sample only serves as a template. It stays hidden while each clone is switched on.
        NGUITools.SetActive(mCropButtonSample.gameObject, false);
        foreach (string typeId in definition.CropIds)
        {
            // A local copy, so each button's lambda keeps its own crop id.
            string id = typeId;
            GameObject item = NGUITools.AddChild(mGrid.gameObject, mCropButtonSample.gameObject);
            item.name = ViewModel.GetEventId(id);
            NGUITools.SetActive(item, true);
            UILabel label = item.GetComponentInChildren<UILabel>();
            if (label != null)
                label.text = definition.Crops[id].Name + " " + ViewModel.CropCost(id).Get(ViewModel.CropCostValueType(id));
            Events.Map(item.GetComponent<UIButton>().onClick, () => OnCropClick(id));
        }
        // Runs once after all buttons are added, so the grid lays them out together.
        mGrid.Reposition();
    }

    private void OnCropClick(string typeId)
    {
        // The dialog closes only on a successful purchase. A failed buy leaves it open for another
        // choice.
        if (ViewModel.TryBuyCrop(typeId))
            Close();
    }
}
