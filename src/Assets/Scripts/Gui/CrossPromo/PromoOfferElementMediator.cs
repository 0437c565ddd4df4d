/*
 * Displays one cross-promotion offer as a child component of the offers dialog. Bindings copy the
 * view model's offer, timer text, button caption and colour, waiting flag and availability into
 * the widgets through private property setters. Clicking the accept button forwards to the view
 * model's AcceptOffer. The bound waiting flag disables the button while IsWaitingResponse is true.
 */
using Assets.Scripts.GameData.ViewModels;
using Assets.Scripts.Gui.CrossPromo;
using Garsatia.Core.Config;
using Garsatia.Gui;
using System.Linq.Expressions;
using UnityEngine;

namespace Assets.Scripts.Gui.CrossPromo
{
    [PlatformSpecificView(RunPlatform.All, typeof(PromoOfferElementMediator), "PromoOfferElement")]
    internal class PromoOfferElementMediator : View<PromoOfferElementViewModel>
    {
        [SerializeField]
        private UILabel _titleLabel;
        [SerializeField]
        private UILabel _descriptionLabel;
        [SerializeField]
        private UILabel _timerTimeLabel;
        [SerializeField]
        private TextureLoaderMediator _textureLoader;
        [SerializeField]
        private ColoredButton _acceptButton;
        private Offer _offer;
        private ColoredButton.ButtonColors _buttonColor;
        private string _buttonText;

        public override ViewType ViewType
        {
            get { return ViewType.ChildComponent; }
        }

        private void Start()
        {
            Events.Map(_acceptButton.onClick, OnAcceptButtonClick);
            ViewModel.Invalidate();
        }

        private void OnAcceptButtonClick()
        {
            ViewModel.AcceptOffer();
        }

        protected override void PrepareBindings()
        {
            Bind(() => Offer, p => p.Offer);
            Bind(() => TimerText, vm => vm.TimerText);
            Bind(() => ButtonText, vm => vm.ButtonText);
            Bind(() => ButtonColor, vm => vm.ButtonColor);
            Bind(() => IsWaiting, vm => vm.IsWaitingResponse);
            Bind(() => Availability, vm => vm.IsAvailable);
        }

        /// <summary>
        /// Availability shows or hides the whole element GameObject. The getter reads the object's
        /// own active flag, not whether its parents are active.
        /// </summary>
        private bool Availability
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        /// <summary>
        /// The mapping is inverted: waiting true disables the accept button, so no second click can
        /// be sent until the view model clears IsWaitingResponse.
        /// </summary>
        private bool IsWaiting
        {
            get { return !_acceptButton.isEnabled; }
            set { _acceptButton.isEnabled = !value; }
        }

        /// <summary>
        /// Colour and caption are cached in fields, so the getters return the last bound value
        /// rather than reading the button back.
        /// </summary>
        private ColoredButton.ButtonColors ButtonColor
        {
            get { return _buttonColor; }
            set
            {
                _buttonColor = value;
                _acceptButton.CurrentColor = value;
            }
        }

        private string ButtonText
        {
            get { return _buttonText; }
            set
            {
                _buttonText = value;
                _acceptButton.Text = value;
            }
        }

        private string TimerText
        {
            get { return _timerTimeLabel.text; }
            set { _timerTimeLabel.text = value;}
        }

        /// <summary>
        /// The setter expects a non-null offer. It fills the title and description and starts
        /// loading the icon from the offer's IconLink.
        /// </summary>
        private Offer Offer
        {
            get { return _offer; }
            set
            {
                _offer = value;
                _titleLabel.text = _offer.OfferTitle;
                _descriptionLabel.text = _offer.OfferDescription;
                _textureLoader.LoadTextureFromUrl(value.IconLink);
            }
        }
    }
}
