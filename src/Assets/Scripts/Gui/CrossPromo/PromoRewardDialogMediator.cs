/*
 * Shows the reward dialog for a cross-promotion offer. The bound offer supplies the title,
 * description and icon URL. The bound reward element view models are rebuilt as
 * PromoRewardElementMediator children inside the container. Both the close and the accept button
 * close the dialog, and a completion sound plays when the dialog starts.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Assets.Scripts.GameData.ViewModels;
using Assets.Scripts.GameData.ViewModels.CrossPromo;
using Assets.Scripts.Gui.Component;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

namespace Assets.Scripts.Gui.CrossPromo
{
    [PlatformSpecificView(RunPlatform.All, typeof (PromoRewardDialogMediator), "PromoRewardDialog")]
    internal class PromoRewardDialogMediator : ListViewBase<PromoRewardDialogViewModel, PromoRewardElementViewModel>
    {
        [SerializeField] private UILabel _titleLabel;
        [SerializeField] private UILabel _descriptionLabel;
        [SerializeField] private TextureLoaderMediator _iconTextureLoader;
        [SerializeField] private Layout _elementsContainer;
        [SerializeField] private ListScroll _listScroll;
        [SerializeField] private UIButton _closeButton;
        [SerializeField] private UIButton _acceptButton;
        private Offer _offer;
        private List<PromoRewardElementViewModel> _elementViewModels;

        public override ViewType ViewType
        {
            get { return ViewType.Dialog; }
        }

        protected override void PrepareBindings()
        {
            Bind(() => ElementViewModels, vm => vm.ElementViewModels);
            Bind(() => Offer, vm => vm.Offer);
        }

        /// <summary>
        /// Requires a non-null offer, and reads its reward texts rather than the offer texts shown
        /// in the offer list.
        /// </summary>
        private Offer Offer
        {
            get { return _offer; }
            set
            {
                _offer = value;
                _titleLabel.text = value.RewardTitle;
                _descriptionLabel.text = value.RewardDescription;
                _iconTextureLoader.LoadTextureFromUrl(value.IconLink);
            }
        }

        public List<PromoRewardElementViewModel> ElementViewModels
        {
            get { return _elementViewModels; }
            set
            {
                _elementViewModels = value;
                // Children are rebuilt first, and only then is ListScroll invalidated, so it works
                // from the new element set rather than the previous one.
                RebuildElementViews<PromoRewardElementMediator>(_elementsContainer.gameObject, value);
                _listScroll.Invalidate();
            }
        }

        /// <summary>
        /// Accept is mapped to Close as well, so accepting only dismisses the dialog. The sound
        /// manager comes from the fx sound service and is cast to ISoundManager to play the
        /// quest_done clip.
        /// </summary>
        private void Start()
        {
            Events.Map(_closeButton.onClick, Close);
            Events.Map(_acceptButton.onClick, Close);
            ((ISoundManager)Use<IFxSoundManager>().SoundManager).Play("quest_done", null, false, false, false);
        }
    }
}
