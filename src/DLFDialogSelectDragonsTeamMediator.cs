/*
 * Runs the dialog where the player picks up to three dragons for battle, showing the chosen ones
 * as 3D models on a render texture. The list reports each selection change to the view model. Its
 * DragonsViewModels, IsApplyEnabled and FilteredDragons values come back through the bindings to
 * fill the slots, enable Apply and rebuild the list. OnCreate wires the camera texture, filter,
 * buttons and hints. Initialize must come after it, because it prepares the slots and preview and
 * then pushes the starting filter. Apply accepts the team, fires OnApprove once and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using Garsatia.Core.Config;
using Garsatia.Gui;
using Scripts.Gui.Dialog.Wrappers;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof (DLFDialogSelectDragonsTeamMediator), "DLFDialogSelectDragonsTeam")]
public class DLFDialogSelectDragonsTeamMediator: View<DLFDialogSelectDragonsTeamViewModel>
{
    [SerializeField]private UIButton mCloseButton;
    [SerializeField]private UIButton mApplySelectedDragonsButton;
    [SerializeField]private UILabel mApplySelectedLabel;
    [SerializeField]private DragonMultiSelectionListMediator mList;
    [SerializeField]private UIWidget mParentListContainerSizeKeeper;
    [SerializeField]private ElementsFilterMediator mElementFilter;
    [SerializeField]private GameObject mOverlayWidgets;
    [SerializeField] private GameObject mDragonsTeamPreviewPrefab;
    [SerializeField]private UITexture mRenderTexture;

    /// <summary>
    /// Raised when the team is applied and cleared right after, so its handlers run at most once.
    /// </summary>
    public event Action OnApprove;

    [SerializeField]private List<DLFDragonsTeamDragonSelectSlot> mSelectedDragonsSlot = new List<DLFDragonsTeamDragonSelectSlot>();


    [SerializeField] private UIButton mInfoButton;

    protected override void PrepareBindings()
    {
        Bind(()=>Slots, x => x.DragonsViewModels);
        Bind(()=>ApplyEnabled, x => x.IsApplyEnabled);
        Bind(()=>UpdateDragonsViewList, x => x.FilteredDragons);
    }

    public bool ApplyEnabled
    {
        get
        {
            return false;
        }
        set
        {
            mApplySelectedDragonsButton.isEnabled = value;
            // Gray text mirrors the button's disabled state.
            mApplySelectedLabel.color = value ? Color.white : Color.gray;
        }
    }

    IList<DragonModelData3> Slots
    { 
        get
        {
            return mSelectedDragonsSlot.Select(a => a.mDragon).ToList();
        }
        
        set
        {
            // Reconciles slots with the new list, keeping each dragon already shown in its slot so
            // its model is not reloaded. E.g. slots [A, B, C] and value [B, D]: A and C are
            // cleared, B stays, then D fills the first empty slot, giving [D, B, empty]. Nulls are
            // dropped, matching is by reference, and dragons beyond the free slots are not shown.
            var avalibleSlots = value.Where(p => p != null).ToList();

            foreach (var slot in mSelectedDragonsSlot)
            {
                var existDragon = avalibleSlots.FirstOrDefault(p => p == slot.mDragon);
                if (existDragon != null)
                {
                    avalibleSlots.Remove(existDragon);
                }
                else
                {
                    slot.mDragon = null;
                }
            }

            foreach (var slot in mSelectedDragonsSlot)
            {
                if (slot.mDragon == null && avalibleSlots.Any())
                {
                    slot.mDragon = avalibleSlots[0];
                    avalibleSlots.RemoveAt(0);
                }
            }
        }
    }

    public override void OnCreate()
    {
        // The preview camera draws into a new render texture, which the UITexture then displays.
        var renderTexture = Use<IGuiManager>().CreateRenderTexture();
        ViewModel.RenderTextureCamera.PreviewCamera.targetTexture = renderTexture;
        mRenderTexture.mainTexture = ViewModel.RenderTextureCamera.PreviewCamera.targetTexture;

        mElementFilter.Init(DataCenter.Definitions.ElementsTable, ViewModel.FilterIndex);
        EventDelegate.Add(mElementFilter.onChange, OnFilterChange);

        Events.Map(mCloseButton.onClick, Close);

        if (mInfoButton != null)
        {
            Events.Map(mInfoButton.onClick, OnInfoButtonClick);
        }

        Events.Map(mApplySelectedDragonsButton.onClick, OnApplyTeamButton);
            
        HintManager.Instance.BindHint(mApplySelectedDragonsButton, Locale.Get("dlf_select_dragons_for_battle"));
        HintManager.Instance.BindHint(mCloseButton, Locale.Get("close"));

        mList.SetIsRankLabelVisible(true);
        // Caps at three how many dragons the list lets the player select.
        mList.MaximumItemToSelect = 3;

        mList.OnElementSelectChanged += OnDragonSelectionChanged;

        mList.Parent = this;
    }

    public override ViewType ViewType
    {
        get
        {
            return ViewType.Dialog;
        }
    }

    public override void Update()
    {
        base.Update();
    }

    private void OnFilterChange()
    {
        ViewModel.FilterIndex = mElementFilter.SelectedElement;
        ViewModel.UpdateFilterIndex();
    }

    private void OnInfoButtonClick()
    {
        var battleResults = Use<IGuiManager>().ShowDialog<DialogHelperInfoMediator>(this);
        battleResults.Init("helper_dragons_choose_description", "dlf_choose_dragons_to_team");
    }

    public void Initialize(int dragonId = 0)
    {
        if (mParentListContainerSizeKeeper != null)
        {
            // Optional size source; when it is absent, the list keeps its own size.
            mList.SetSize(mParentListContainerSizeKeeper.width, mParentListContainerSizeKeeper.height);
        }

        var cameraTransform = ViewModel.RenderTextureCamera.PreviewCamera;
        // The preview camera is switched on only if OnCreate has already given it a target
        // texture.
        if (cameraTransform.targetTexture != null)
        {
            cameraTransform.gameObject.SetActive(true);
        }
        
        NGUITools.SetActive(ViewModel.RenderTextureCamera.ArrowPivot.gameObject, false);
        
        var teamPivots = ViewModel.RenderTextureCamera.TeamPivots;
        // Each slot needs a pivot at the same index, so TeamPivots must be at least as long as the
        // slot list. Setup comes before clearing because clearing a slot destroys the children of
        // its pivot.
        for (int i = 0; i < mSelectedDragonsSlot.Count; i++)
        {
            mSelectedDragonsSlot[i].Setup(teamPivots[i]);
            mSelectedDragonsSlot[i].mDragon = null;
            mSelectedDragonsSlot[i].OnPressSlotButton += OnSlotButton;
        }
        
        // The overlay is turned off while the next depth is computed, so its own widgets don't
        // count. It is then turned back on and raised to that depth, above the rest of the dialog.
        mOverlayWidgets.SetActive(false);
        int maxDepth = NGUITools.CalculateNextDepth(this.gameObject);
        mOverlayWidgets.SetActive(true);
        NGUITools.AdjustDepth(mOverlayWidgets, maxDepth);
        ViewModel.RecreateDragons();

        // Pushes the filter's current element to the view model, which fills the list through the
        // FilteredDragons binding.
        OnFilterChange();
    }

    IDragonElementData[] UpdateDragonsViewList
    {
        get
        {
            return null;
        }

        set
        {
            // The list is rebuilt with the view model's selected ids, so selections survive a
            // filter change. It is sorted by BattleDragonSort.
            mList.InitMultiSelectList(0, false, value, ViewModel.SelectedDragonIds, DragonElementSortingHelper.BattleDragonSort);
        }
    }

    private void OnDragonSelectionChanged(DragonSelectionListMediator list)
    {
        var element = list.SelectedElement;
        // Nothing to do when the list reports no selected element.
        if (element == null) return;

        if (element.Selected)
        {
            ViewModel.AddDragonToList(element.Id);
        }
        else
        {
            ViewModel.RemoveDragonFromList(element.Id);
        }
    }

    private void OnApplyTeamButton()
    {
        ViewModel.AcceptTeam();

        if (OnApprove != null)
        {
            OnApprove();
        }

        OnApprove = null;

        this.Close();
    }

    private void OnSlotButton(DragonModelData3 dragon)
    {
        // Deselects in both the list and the view model, so the two stay in step when a dragon is
        // removed from its slot.
        mList.DeselectDragon(dragon.Id);
        ViewModel.RemoveDragonFromList(dragon.Id);
    }

    protected override void OnDispose()
    {
        base.OnDispose();

        // Hides the preview rig so its camera stops rendering once the dialog is gone.
        if(ViewModel.RenderTextureCamera != null) ViewModel.RenderTextureCamera.gameObject.SetActive(false);

        HintManager.Instance.UnbindHint(mApplySelectedDragonsButton);
        HintManager.Instance.UnbindHint(mCloseButton);

        if (mList != null)
        {
            mList.OnElementSelectChanged -= OnDragonSelectionChanged;
            mList.Dispose();
        }

        EventDelegate.Remove(mElementFilter.onChange, OnFilterChange);

        // Releases the model resources each slot still holds.
        for (int i = 0; i < mSelectedDragonsSlot.Count; i++)
        {
            mSelectedDragonsSlot[i].ClearReferencedMeshesFromDragonModel();
        }
    }
}
