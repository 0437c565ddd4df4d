// ScreenFarmMediator: the farm's map-object screen; an empty farm offers planting (the crop choice), a growing crop can be sped up.
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(ScreenFarmMediator), "ScreenFarm")]
public class ScreenFarmMediator : ScreenMapObjectMediator
{
    [SerializeField]
    private LabeledButton mPlantButton;

    private FarmMapObjectModel Farm
    {
        get { return (FarmMapObjectModel)MapObjectModel; }
    }

    public override void Init(IMapObjectView mapObjectView)
    {
        base.Init(mapObjectView);
        InitButton(mPlantButton, "plant_button", OnPlantClick);
        if (Farm.CropId != 0)
        {
            // The crop's growth is what a speed-up buys.
            ProcessingModel = DataCenter.ModelsPool.GetObjectModel(Farm.CropId);
            ProcessingLocaleKey = "speed_up_crop";
        }
        UpdateElements();
    }

    protected override void UpdateElements()
    {
        NGUITools.SetActive(mPlantButton.gameObject, Farm.CropId == 0);
        CheckSellButton();
        CheckSpeedUpButton();
        Redraw();
    }

    private void OnPlantClick()
    {
        GuiManager.I.ShowDialog<DialogCropSelectionMediator>().Init(Farm);
        Close();
    }
}
