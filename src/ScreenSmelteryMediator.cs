/*
 * Drives the smeltery's map screen. Init wires the merge, augment and amulet-install buttons to
 * their dialogs and refreshes the upgrade and speed-up buttons. Merge first checks a definition
 * flag and shows a not-yet-available notice when that flag is off. Otherwise, the merge dialog
 * receives the stored map object view.
 */
using UnityEngine;
using Garsatia.Gui;


[PlatformSpecificView (Garsatia.Core.Config.RunPlatform.All, typeof (ScreenSmelteryMediator), "ScreenSmeltery")]
public class ScreenSmelteryMediator : ScreenMapObjectMediator
{
	[SerializeField]
	private LabeledButton		mMergeButton;
	[SerializeField]
	private LabeledButton		mAugmentButton;
	[SerializeField]
	private LabeledButton		mInstallAmuletButton;
	
	/// <summary>
	/// Kept from Init for the merge dialog, which takes the view rather than the model.
	/// </summary>
	private	IMapObjectView  	mMapObjectView;

	
	public override void Init(IMapObjectView mapObjectView)
	{
		base.Init(mapObjectView);

        InitButton(mMergeButton, "smeltery_screen_fusion_button", OnMergeButtonClick);
        InitButton(mAugmentButton, "smeltery_screen_glamor_button", OnAugmentButtonClick);
        InitButton(mInstallAmuletButton, "smeltery_screen_incrustation_button", OnIncrustationClick);
		
		UpdateElements();

		MapObjectModel.OnStateIdChanged += OnStateChanged;
		mMapObjectView     = mapObjectView;
		
		UpdateElements();
	}
	
	protected override void UpdateElements()
	{
        CheckUpgradeButton();	
		CheckSpeedUpButton();
		Redraw();
	}
	
	void OnCollectClick()
	{
	}

	void OnStateChanged(ObjectModelStateChangedEvent obj)
	{
	}

	private void OnIncrustationClick()
	{
		var dialog = GuiManager.I.ShowDialog<DialogAmuletInsertMediator>();
		dialog.InitEmpty();
	}

	private void OnAugmentButtonClick()
	{
		var dialog = GuiManager.I.ShowDialog<DialogSmelteryAugmentMediator>();
		// The model is cast to SmelteryMapObjectModel, so a model of a different type passes null
		// to the dialog.
		dialog.Init(MapObjectModel as SmelteryMapObjectModel);
	}

	private void OnMergeButtonClick()
	{
		if (!DataCenter.Definitions.DLFCommonDefinition.ArmorMergeEnabled)
		 {
			var dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
			dialog.InitOK(Locale.Get("conflict_text"), Locale.Get("feature_will_be_available_in_next_update"), "close");
			return;
		}

		var mergeDialog = GuiManager.I.ShowDialog<DialogSmelteryMergeMediator>();
        mergeDialog.Init(mMapObjectView);
	}

}
