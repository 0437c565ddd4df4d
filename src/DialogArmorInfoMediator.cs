/*
 * Shows a dialog with one armor's name, icon, rarity, stats, experience progress and amulet slots,
 * driven by a DialogArmorInfoViewModel. Binding setters push view-model values straight into NGUI
 * widgets, while Init fills the rest after ViewModel.Init has prepared the display data. When the
 * view model holds an old and a new snapshot to compare, level, attack, defence and experience are
 * animated toward the new values; otherwise the change panel is hidden. Buttons lead to the
 * cloakroom, smeltery augment, amulet insert and help dialogs, and the enchant and amulet-insert
 * paths close this dialog after opening the next one.
 */
using System;
using System.Globalization;
using System.Linq;
using Common.Models;
using Assets.Scripts.GameData.ViewModels;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(DialogArmorInfoMediator), "DialogArmorInfo")]
public class DialogArmorInfoMediator : View<DialogArmorInfoViewModel>
{
    #region Fields

    [SerializeField] private UILabel mArmorTitle;
    [SerializeField] private TextureLoaderMediator mArmorTextureLoader;
    [SerializeField] private CarouselElementList mElementList;
    [SerializeField] private UILabel mArmorLevel;
    [SerializeField] private UILabel mArmorAttack;
    [SerializeField] private UILabel mArmorDefence;
    [SerializeField] private RarityRatingElement mRating;
    [SerializeField] private UIGrid mAmuletList;
    /// <summary>
    /// Its fillAmount carries the experience fraction written by SetProgress.
    /// </summary>
    [SerializeField] private UISprite mProgress;
    [SerializeField] private AProgressBar mProgressBar;
    [SerializeField] private UILabel mProgressLabel;
    [SerializeField] private UIButton mXButton;
    [SerializeField] private UIButton mHelpButton;
    [SerializeField] private UIButton mDressButton;
    [SerializeField] private UIButton mEnchantButton;
    [SerializeField] private UIButton mCloseButton;
    [SerializeField] private UILabel mAmuletsLabel;
    [SerializeField] private UILabel mAmuletsNotInsertLabel;
    [SerializeField] private UILabel mDressButtonLabel;
    [SerializeField] private UILabel mEnchantButtonLabel;
    [SerializeField] private UILabel mCloseButtonLabel;

    [SerializeField] private UILabel mChangesLevelLabel;
    [SerializeField] private UILabel mChangesExperienceLabel;
    [SerializeField] private UILabel mChangesAttackLabel;
    [SerializeField] private UILabel mChangesDefenceLabel;
    [SerializeField] private GameObject mCommon;
    /// <summary>
    /// Panel of animated before/after values, hidden by Init unless the view model is in the
    /// TwoCompareData state.
    /// </summary>
    [SerializeField] private GameObject mChanges;
    [SerializeField] private UIGrid mInfoPanel;
    [SerializeField] private UIWidget mFrame;

    [SerializeField] private UISprite mArrowLevel;
    [SerializeField] private UISprite mArrowExperience;
    [SerializeField] private UISprite mArrowAttack;
    [SerializeField] private UISprite mArrowDefence;
    #endregion


    protected override void PrepareBindings()
    {
        // Base bindings come first, then each view property below is tied to a view-model
        // property, so its setter runs whenever that value changes.
        base.PrepareBindings();
        Bind(() => ArmorName, vm => vm.ArmorName);
        Bind(() => ArmorIcon, vm => vm.ArmorIconId);
        Bind(() => Rarity, vm => vm.Rarity);
        // Bound to IsMaxLevel, so the setter inverts it: an armor at max level disables the
        // enchant button.
        Bind(() => EnchantEnabled, vm=> vm.IsMaxLevel);
        Bind(() => AmuletListVisible, vm => vm.AmuletListVisible);
    }

    public bool EnchantEnabled
    {
        // The getter returns a default value; these properties serve only as binding targets.
        get { return default(bool); }
        set { mEnchantButton.enabled = !value; }
    }

    public Rarity Rarity
    {
        get { return default(Rarity); }
        set { mRating.ViewModel.SetRarity(value); }
    }

    public string ArmorIcon
    {
        get { return default(string); }
        set { mArmorTextureLoader.LoadTexture(value); }
    }

    public string ArmorName
    {
        get { return default(string); }
        set { mArmorTitle.text = value; }
    }

    protected bool AmuletListVisible
    {
        get { return default(bool); }
        // Exactly one state shows: either the slot grid with its header, or the label for when no
        // amulets are inserted.
        set
        {
            mAmuletList.gameObject.SetActive(value);
            mAmuletsLabel.gameObject.SetActive(value);
            mAmuletsNotInsertLabel.gameObject.SetActive(!value);
        }
    }

    public void Init(ArmorModel armor, ArmorSnapshot oldSnapshot = null, ArmorSnapshot newSnapshot = null)
    {
        // Must run first, because ArmorShowData, the state, the experience values and the
        // snapshots read below all come from it.
        ViewModel.Init(armor, oldSnapshot, newSnapshot);
        mDressButtonLabel.text = Locale.Instance.GetString("armor_craft_process__ready_button");
        // Set directly as well as through the IsMaxLevel binding, with the same outcome: enabled
        // only below MaxLevel.
        mEnchantButton.enabled = armor.Level < armor.MaxLevel;
        mEnchantButtonLabel.text = Locale.Instance.GetString("enchant");
        mCloseButtonLabel.text = Locale.Instance.GetString("close");
        
        var showData = ViewModel.ArmorShowData;
        
        if (ViewModel.ArmorViewState == ArmorViewState.TwoCompareData)
        {
            RegisterWithAnimation();
        }
        else
        {
            mChanges.SetActive(false);
        }

        mArmorLevel.text = showData.ArmorLevel;
        mArmorAttack.text = showData.ArmorAttack;
        mArmorDefence.text = showData.ArmorDefence;
         
        mProgressLabel.text = showData.Progress;
        // Initial bar state; in compare mode the experience animation then redraws it.
        SetProgress(ViewModel.CurrentExp, ViewModel.NeedExp);
        mChangesExperienceLabel.text = showData.ChangeExp;

        mArrowLevel.gameObject.SetActive(showData.ShowLevelUp);
        mArrowAttack.gameObject.SetActive(showData.ShowAtckUp);
        mArrowDefence.gameObject.SetActive(showData.ShowDefUp);

        // Repositions the info grid after the arrows change visibility, so the hidden ones leave
        // no gaps.
        mInfoPanel.Reposition();

        CreateAmuletSlots();

        // In battle, the dress, enchant and help buttons are hidden, leaving only viewing and
        // closing.
        if (Locator.Updater.CurrentScene == GameScene.Battle)
        {
            NGUITools.SetActive(mDressButton.gameObject, false);
            NGUITools.SetActive(mEnchantButton.gameObject, false);
            NGUITools.SetActive(mHelpButton.gameObject, false);
        }
    }

    private void RegisterWithAnimation()
    {
        // All four animations share this one-unit duration with ease-out, so they run side by
        // side.
        const double duration = 1;
        RegisterAnimation(duration, ViewModel.OldSnapshot.Level, ViewModel.NewSnapshot.Level, EasingMode.EaseOut, () =>
        {
            mChangesLevelLabel.text = String.Format(Locale.Instance.GetString("level_label"), ViewModel.NewSnapshot.Level);
        }, 
        (a, t, v, s) =>
        {
            // The animated value v is truncated for display; the parameterless callback writes the
            // exact new level.
            mChangesLevelLabel.text = String.Format(Locale.Instance.GetString("level_label"), (int) v);
        });

        RegisterAnimation(duration,
            ViewModel.OldSnapshot.Attack,
            ViewModel.NewSnapshot.Attack,
            EasingMode.EaseOut,
            () =>
            {
                mChangesAttackLabel.text =
                    ViewModel.NewSnapshot.Attack.ToString(CultureInfo.InvariantCulture);
            },
            (a, t, v, s) =>
            {
                mChangesAttackLabel.text = ((int) v).ToString(CultureInfo.InvariantCulture);
            });

        RegisterAnimation(duration, 
            ViewModel.OldSnapshot.Defense,
            ViewModel.NewSnapshot.Defense,
            EasingMode.EaseOut,
            () => {
                mChangesDefenceLabel.text = ViewModel.NewSnapshot.Defense.ToString(CultureInfo.InvariantCulture);
            },
            (a, t, v, s) =>
            {
                mChangesDefenceLabel.text = ((int)v).ToString(CultureInfo.InvariantCulture);
            });

        // One copy of the old experience data is captured and mutated across frames, so progress
        // builds up across calls instead of resetting.
        var currentData = ViewModel.OldExpData;
        RegisterAnimation(duration, 
            0,
            ViewModel.GetExperienceDelta(),
            EasingMode.EaseOut,
            () => {
                // The parameterless callback shows NewExpData directly, so the final bar does not
                // depend on the summed per-frame increments.
                var expData = ViewModel.NewExpData;
                mProgressLabel.text = expData.ProgressText;
                SetProgress(expData.CurrentExp, expData.NextExp);
            },
            (a, t, v, s) =>
            {
                // Adds the fourth callback argument, truncated to int, to the captured data, then
                // redraws the label and bar from it.
                currentData.AddExp((int)s);
                mProgressLabel.text = currentData.ProgressText;
                SetProgress(currentData.CurrentExp, currentData.NextExp);
            });
    }

    private void SetProgress(int currentExp, float needExp)
    {
        // needExp is a float, so the division is not integer division: 30 of 120 gives 0.25 rather
        // than 0.
        mProgress.fillAmount = (currentExp / needExp);
    }

    private void CreateAmuletSlots()
    {
        // ToList runs the slot factory once, so the loop and the count below see the same items.
        var items = ViewModel.CreateAmuletSlotItemsVm().ToList();

        foreach (var item in items) {
            var slotItem = Use<IGuiManager>().CreateView<AmuletSlotItemMediator>(mAmuletList.gameObject, null, item);
            // slotItem is declared inside the loop, so each closure keeps its own slot.
            Events.Map(slotItem.ItemSelected, () => OnAmuletSlotSelected(slotItem));
        }
            

        mAmuletList.Reposition();
        // Two or fewer slots keep the 500 frame; three or more need 560 for the extra row.
        mFrame.height = items.Count() > 2 ? 560 : 500;

        mElementList.SetElements(ViewModel.CurrentElement(), ElementIconType.MarketIcon);
    }

    private void OnAmuletSlotSelected(AmuletSlotItemMediator slotItem)
    {
        // In battle, or when SmelteryHelper.HelpUserHasNoSmeltery returns true, selecting a slot
        // does nothing.
        if (Use<ISceneUpdater>().CurrentScene == GameScene.Battle || SmelteryHelper.HelpUserHasNoSmeltery())
        {
            return;
        }

        Use<IGuiManager>().ShowDialog<DialogAmuletInsertMediator>()
            .InitWithArmor(ViewModel.ItemId);
        // Closed after the insert dialog opens, so only the new dialog remains.
        Close();
    }


    #region Overrides of Mediator

    public override ViewType ViewType
    {
        get { return global::ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        // The X button and the close button share one handler.
        Events.Map(mXButton.onClick, OnCloseButton);
        Events.Map(mDressButton.onClick, OnDressButton);
        Events.Map(mEnchantButton.onClick, OnEnchantButton);
        Events.Map(mCloseButton.onClick, OnCloseButton);
        Events.Map(mHelpButton.onClick, OnHelpButton);
    }

    private void OnHelpButton() {
        Use<IGuiManager>().ShowDialog<DialogYesNoMediator>()
            .InitOK(Locale.Instance.GetString("dialog_armor_info_title"),
            Locale.Instance.GetString("dialog_armor_info_description"),
            "close");
    }


    private void OnDressButton()
    {
        // With a matching dragon the cloakroom opens for this item and the first bit of
        // DefinedElements; otherwise the buy dialog offers dragons filtered by those elements.
        // Neither path closes this dialog.
        if(ViewModel.IsSuitableDragonOwned)
        {
            Use<IGuiManager>().ShowDialog<DialogCloakRoomMediator>().Init(ViewModel.ItemId, null, ToolHelper.GetFirstBit(ViewModel.DefinedElements));
        }
        else
        {
            DialogYesNoBuyAbsentItem.Init(MarketCategories.Dragons, ViewModel.DefinedElements, null);
        }
    }

    private void OnEnchantButton()
    {
        var dialog = Use<IGuiManager>().ShowDialog<DialogSmelteryAugmentMediator>();
        // The smeltery map object and the armor are both taken from the view model, and this
        // dialog then closes.
        dialog.Init(ViewModel.SmelteryMapObjectModel, ViewModel.CurrentArmor);
        
        Close();
    }

    private void OnCloseButton()
    {
        Close();
    }
    #endregion
}
