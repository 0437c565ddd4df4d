/*
 * Shows one requestable item in the guild help-request dialog and keeps its widgets in step with a
 * HelpRequestItemViewModel. Each bound property's getter reads the view model, and its setter
 * pushes the value into a label, texture, sprite or active flag. Two buttons are wired when the
 * view is created: speed-up runs SpeedUpHelper with the view model's price and remaining time, and
 * request calls the view model's TryRequestItem. Actions raised by the view model open dialogs
 * here. The removal warning leads to the resource cost check, which can show a not-enough-currency
 * dialog, ask for confirmation, request directly, or report full storage. Several paths end by
 * closing the enclosing HelpRequestMediator.
 */
using Common.Models;
using Garsatia.Core.Config;
using Garsatia.Gui;
using Guilds.Models;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DorraLin.DragonLands.Guild.HelpRequest
{
/// <summary> View of a single item that may be requested </summary>
[PlatformSpecificView(RunPlatform.Develop | RunPlatform.Android | RunPlatform.iOS | RunPlatform.Amazon | RunPlatform.Wp, typeof(HelpRequestItemMediator), "DialogHelpRequestItem")]
class HelpRequestItemMediator : View<HelpRequestItemViewModel>
    {
        /// <summary>
        /// Keys looked up through ILocale: the first two fill the previous-request removal dialog,
        /// the third is the format pattern for the level label, and the fourth is passed to
        /// SpeedUpHelper.
        /// </summary>
        private const string RequestRemovalDialogTitle = "help_request_removal_dialog_title";
        private const string RequestRemovalDialogMessage = "help_request_removal_dialog_message";
        private const string LevelRequiredLocalizationKey = "help_request_item_level_not_enough";
        private const string SpeedUpWarningLocalizationKey = "help_request_item_speed_up_warning";
        //exposed to interface
        #region Exposed to Inspector
        [SerializeField]
        private TextureLoaderMediator _itemTextureLoader;

        [SerializeField]
        private UILabel _itemName;

        [SerializeField]
        private UISprite _waitingProgressBar;

        [SerializeField]
        private GameObject _waitingProgressObject;

        [SerializeField]
        private GameObject _foregroundGrayPlane;

        [SerializeField]
        private UILabel _waitingLablel;

        [SerializeField]
        private UILabel _levelRequiredLabel;

        [SerializeField]
        private UILabel _maximumStorageLabel;

        [SerializeField]
        private UILabel _reachedMaximimLabel;

        [SerializeField]
        private UILabel _countLabel;

        [SerializeField]
        private UILabel _speedUpLabel;

        [SerializeField]
        private UIButton _speedupButton;

        [SerializeField]
        private UIButton _requestButton;

        [SerializeField]
        private UILabel _requestButtonLabel;

        [SerializeField]
        private TextureLoaderMediator _requestByResourceImageTexture;
        #endregion
        /// <inheritdoc /> 
        public override ViewType ViewType
        {
            // The item sits inside a parent HelpRequestMediator, which CloseParentDialog finds
            // through the transform hierarchy.
            get { return ViewType.ChildComponent; }
        }

        #region Bindings
        private double WaitTime
        {
            get { return ViewModel.WaitTime; }
            // The incoming value is not used; any change refreshes the fill amount and text from
            // the view model's derived WaitedTimePercent and WaitTimeAsText, so those must already
            // match the new time when this runs.
            set
            {
                _waitingProgressBar.fillAmount = ViewModel.WaitedTimePercent;
                _waitingLablel.text = ViewModel.WaitTimeAsText;
            }
        }

        private string RequestButtonText
        {
            get { return ViewModel.RequestButtonText; }
            set { _requestButtonLabel.text = value; }
        }

        private string ResourcePaidByTextureName
        {
            get { return ViewModel.ResourcePaidByTextureName; }
            set { _requestByResourceImageTexture.LoadTexture(value); }
        }

        private bool ShowPayedByResourceIcon
        {
            get { return ViewModel.ShowPayedByResourceIcon; }
            set { _requestByResourceImageTexture.gameObject.SetActive(value); }
        }

        private bool IsAvailable
        {
            get { return ViewModel.IsAvailable; }
            // The request button and the gray overlay are mutually exclusive: true shows the
            // button and hides the overlay, false does the reverse.
            set
            {
                _requestButton.gameObject.SetActive(value);
                _foregroundGrayPlane.gameObject.SetActive(!value);
            }
        }

        private bool IsSpeedUpAvailable
        {
            get { return ViewModel.IsSpeedUpAvailable; }
            set
            {
                _waitingProgressObject.SetActive(value);
                _speedupButton.gameObject.SetActive(value);
            }
        }

        private bool IsAvailableDueLevel
        {
            get { return ViewModel.IsAvailableDueLevel; }
            // This and the two IsAvailableDue setters below show their label only when the
            // condition is false, so each visible label names a reason the item is blocked.
            set { _levelRequiredLabel.gameObject.SetActive(!value); }
        }

        private bool IsAvailableDueMaximumStorage
        {
            get { return ViewModel.IsAvailableDueMaximumStorage; }
            set { _maximumStorageLabel.gameObject.SetActive(!value); }
        }

        private bool IsAvailableDueMaximumAmount
        {
            get { return ViewModel.IsAvailableDueMaximumAmount; }
            set { _reachedMaximimLabel.gameObject.SetActive(!value); }
        }

        private int LevelRequired
        {
            get { return ViewModel.LevelRequired; }
            // The pattern is fetched from ILocale once and cached; later calls reuse it. With a
            // pattern such as "Level {0}" and a value of 12, the label reads "Level 12".
            set { _levelRequiredLabel.text = String.Format(_levelRequiredPattern ?? GenerateLevelRequiredPattern(), value); }
        }

        private string ItemName
        {
            get { return ViewModel.ItemName; }
            set { _itemName.text = value; }
        }

        private string SpriteName
        {
            get { return ViewModel.SpriteName; }
            set { _itemTextureLoader.LoadTexture(value); }
        }

        private int Count
        {
            get { return ViewModel.Count; }
            // "D" prints the plain integer without group separators, e.g. 1500 becomes "1500" and
            // -3 becomes "-3".
            set { _countLabel.text = value.ToString("D"); }
        }

        private bool CountVisibility
        {
            get { return ViewModel.CountVisibility; }
            set { _countLabel.gameObject.SetActive(value); }
        }

        private string SpeedUpLabelText
        {
            get { return ViewModel.SpeedUpLabelText; }
            set { _speedUpLabel.text = value; }
        }

        private bool ItemRequested
        {
            get { return ViewModel.ItemRequested; }
            set
            {
                // Only a true value acts, by closing the parent dialog; false leaves the view
                // unchanged.
                if (value)
                {
                    CloseParentDialog();
                }
            }
        }
        #endregion

        #region object lifecycle
        ///<inheritdoc/>
        public override void OnCreate()
        {
            //do not call base.OnCreate() = onCreate is being called inside GuiManager.CreateView() at a time when references to children are not yet set
            Events.Map(_speedupButton.onClick, OnSpeedUpClicked);
            // The method group is bound to the ViewModel instance present at this moment, so the
            // view model must already be assigned before OnCreate runs.
            Events.Map(_requestButton.onClick, ViewModel.TryRequestItem);
        }
        #endregion

        #region Methods
        protected override void PrepareBindings()
        {
            // Each Bind links a view-model property to the same-named private property here, whose
            // setter updates the widgets.
            Bind(() => WaitTime, vm => vm.WaitTime);
            Bind(() => IsSpeedUpAvailable, vm => vm.IsSpeedUpAvailable);
            Bind(() => SpeedUpLabelText, vm => vm.SpeedUpLabelText);
            Bind(() => ItemName, vm => vm.ItemName);
            Bind(() => SpriteName, vm => vm.SpriteName);
            Bind(() => IsAvailableDueLevel, vm => vm.IsAvailableDueLevel);
            Bind(() => IsAvailableDueMaximumStorage, vm => vm.IsAvailableDueMaximumStorage);
            Bind(() => IsAvailable, vm => vm.IsAvailable);
            Bind(() => Count, vm => vm.Count);
            Bind(() => CountVisibility, vm => vm.CountVisibility);
            Bind(() => LevelRequired, vm => vm.LevelRequired);
            Bind(() => ItemRequested, vm => vm.ItemRequested);
            Bind(() => IsAvailableDueMaximumAmount, vm => vm.IsAvailableDueMaximumAmount);
            Bind(() => RequestButtonText, vm => vm.RequestButtonText);
            Bind(() => ResourcePaidByTextureName, vm => vm.ResourcePaidByTextureName);
            Bind(() => ShowPayedByResourceIcon, vm => vm.ShowPayedByResourceIcon);

            // BindAction routes view-model actions to view methods; SwitchToMarket maps to simply
            // closing the parent dialog.
            BindAction(CreatePreviousRequestRemovalWarning, ViewModel.CreatePreviousRequestRemovalWarning);
            BindAction(CloseParentDialog, ViewModel.SwitchToMarket);
            BindAction(CreateResourceCostWarning, ViewModel.CreateResourceCostWarning);
        }

        private void CreatePreviousRequestRemovalWarning()
        {
            DialogYesNoMediator dialog = Use<IGuiManager>().CreateView<DialogYesNoMediator>();
            dialog.InitYesNo(Use<ILocale>().GetString(RequestRemovalDialogTitle),
                Use<ILocale>().GetString(RequestRemovalDialogMessage),
                "yes", "no");
            // Confirming calls the view model's CreateResourceCostWarning, which the binding above
            // sends back to this view's cost check; declining does nothing.
            dialog.OnConfirm += e =>
            {
                ViewModel.CreateResourceCostWarning();
            };
        }

        private void CreateResourceCostWarning()
        {
            // The price is built before branching because both the not-enough and the confirmation
            // branches use it. Real is cast to long and keyed by the paying resource id, e.g. Real
            // 25 gives { resourceId: 25 }.
            var canRequestHelpQueryData = ViewModel.CanRequestHelp();
            var price = new GameCurrency(
                new Dictionary<string, long> { { ViewModel.ResourcePaidByResourceId, (long)canRequestHelpQueryData.Real } });
            // Error codes other than NotEnoughResources, Ok and StorageFull fall through without
            // any dialog.
            if (canRequestHelpQueryData.Error.ErrorCode == ErrorCode.NotEnoughResources)
            {
                Use<IMarketController>().ShowNotEnoughCurrencyDialog(price, CloseToShop);
            }
            else if (canRequestHelpQueryData.Error.ErrorCode == ErrorCode.Ok)
            {
                if (ViewModel.AskForRealSpendConfirmation)
                {
                    DialogYesNoMediator dialog = Use<IGuiManager>().CreateView<DialogYesNoMediator>();
                    dialog.InitYesNo(Use<ILocale>().GetString("request_payed_by_resource_warning_title"), 
                        ViewModel.ResourcePaidByResourceWarningText, Use<ILocale>().Get("request_with_amount", string.Empty), price,
                        Use<ILocale>().Get("confirmation_ask_description"), true, "yes", "no");
                    // On confirmation the dialog's event argument is handed straight to
                    // RequestItem; when no confirmation is needed, RequestItem gets false.
                    dialog.OnConfirm += ViewModel.RequestItem;
                }
                else
                {
                    ViewModel.RequestItem(false);
                }
            }
            else if (canRequestHelpQueryData.Error.ErrorCode == ErrorCode.StorageFull)
            {
                // Full storage is only reported, through an OK-only dialog; no request is made.
                DialogYesNoMediator dialog = Use<IGuiManager>().CreateView<DialogYesNoMediator>();
                dialog.InitOK(Use<ILocale>().GetString("error_storage_full_title"),
                    Use<ILocale>().GetString("error_storage_full_text"), "ok_button", false);
            }
        }

        /// <summary>
        /// Passed as the callback to the not-enough-currency dialog and to SpeedUpHelper, so going
        /// to the shop closes the help-request dialog first.
        /// </summary>
        private void CloseToShop()
        {
            CloseParentDialog();
        }

        private void CloseParentDialog()
        {
            // GetComponentInParent searches this object and its ancestors, so a
            // HelpRequestMediator must exist above this item in the hierarchy.
            transform.GetComponentInParent<HelpRequestMediator>().Close();
        }

        private void OnSpeedUpClicked()
        {
            CreateRealSpendWarningDialog();
        }

        private void CreateRealSpendWarningDialog()
        {
            // The view model's WaitTime is read as milliseconds.
            var speedUpCompatible = new SimplySpeedUpCompatible()
            {
                Cost = ViewModel.SpeedUpPrice,
                WaitTime = TimeSpan.FromMilliseconds(ViewModel.WaitTime)
            };
            // CloseToShop is passed last, so leaving for the shop from the speed-up flow also
            // closes the parent dialog.
            SpeedUpHelper.Start(SpeedUpWarningLocalizationKey, speedUpCompatible, ViewModel.GetPlayerModel(), ViewModel.ConfirmSpeedUp, this, false, false, CloseToShop);
        }

        /// <summary>
        /// Holds null until the first LevelRequired update fills it through
        /// GenerateLevelRequiredPattern.
        /// </summary>
        private string _levelRequiredPattern;

        private string _speedUpLabelDefaultText;

        /// <summary>
        /// Stores the localized pattern in the cache field as well as returning it, so the null
        /// check in LevelRequired skips the lookup afterwards.
        /// </summary>
        private string GenerateLevelRequiredPattern()
        {
            _levelRequiredPattern = Use<ILocale>().GetString(LevelRequiredLocalizationKey);
            return _levelRequiredPattern;
        }
        #endregion
    }
}
