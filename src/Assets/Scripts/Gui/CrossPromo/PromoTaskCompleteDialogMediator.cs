/*
 * Shows the dialog for a completed cross-promotion task. The bound offer fills the title,
 * description, icon and accept-button caption. Close only dismisses the dialog. Accept asks the
 * view model to open the other game's URL and then closes, and a completion sound plays at Start.
 */
using Assets.Scripts.GameData.ViewModels;
using Assets.Scripts.GameData.ViewModels.CrossPromo;
using Garsatia.Core.Config;
using Garsatia.Gui;
using System.Linq.Expressions;
using UnityEngine;

namespace Assets.Scripts.Gui.CrossPromo
{
    [PlatformSpecificView(RunPlatform.All, typeof(PromoTaskCompleteDialogMediator), "PromoTaskCompleteDialog")]
    internal class PromoTaskCompleteDialogMediator : View<PromoTaskCompleteDialogViewModel>
    {
        [SerializeField]
        private UILabel _titleLabel;
        [SerializeField]
        private UILabel _descriptionLabel;
        [SerializeField]
        private TextureLoaderMediator _iconTextureLoader;
        [SerializeField]
        private UIButton _closeButton;
        [SerializeField]
        private UIButton _acceptButton;
        private Offer _offer;

        public override ViewType ViewType
        {
            get { return ViewType.Dialog; }
        }

        protected override void PrepareBindings()
        {
            Bind(() => Offer, vm => vm.Offer);
        }

        private Offer Offer
        {
            get { return _offer; }
            set
            {
                _offer = value;
                _titleLabel.text = value.TaskCompletedTitle;
                _descriptionLabel.text = value.TaskCompletedDescription;
                _iconTextureLoader.LoadTextureFromUrl(value.IconLink);
                // The accept caption is written to the first UILabel found under the button, using
                // the caption held in the offer's parent status.
                _acceptButton.GetComponentInChildren<UILabel>().text = value.ParentStatus.Captions.TaskButtonOk;
            }
        }

        private void Start()
        {
            Events.Map(_closeButton.onClick, Close);
            Events.Map(_acceptButton.onClick, CloseAndGo);
            ((ISoundManager)Use<IFxSoundManager>().SoundManager).Play("quest_done", null, false, false, false);
        }

        /// <summary>
        /// The view model call comes before Close, so the URL is requested before the dialog is
        /// dismissed.
        /// </summary>
        private void CloseAndGo()
        {
            ViewModel.OpenOtherGameUrl();
            Close();
        }
    }
}
