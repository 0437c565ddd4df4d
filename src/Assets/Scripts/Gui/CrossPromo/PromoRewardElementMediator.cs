/*
 * Renders a single reward entry in the reward dialog. Each bound view-model value (title, amount,
 * icon id, icon size, icon position and glow flag) is pushed straight into a widget through a
 * public property. Clicking the entry opens the shared info dialog with the description of the
 * view model's received reward.
 */
using Assets.Scripts.GameData.ViewModels;
using Assets.Scripts.Gui.Dialog;
using Garsatia.Core.Config;
using Garsatia.Gui;
using System.Linq.Expressions;
using UnityEngine;

namespace Assets.Scripts.Gui.CrossPromo
{
    [PlatformSpecificView(RunPlatform.All, typeof(PromoRewardElementMediator), "PromoRewardElement")]
    internal class PromoRewardElementMediator : View<PromoRewardElementViewModel>
    {
        [SerializeField]
        private UILabel _titleLabel;
        [SerializeField]
        private UILabel _ammountLabel;
        [SerializeField]
        private TextureLoaderMediator _iconTextureLoader;
        [SerializeField]
        private UITexture _iconTexture;
        [SerializeField]
        private UISprite _glowSprite;
        private string _iconId;

        public override ViewType ViewType
        {
            get { return ViewType.ChildComponent; }
        }

        public void Start()
        {
            // A UIButton must sit on the same GameObject as this mediator, and its click handler
            // is attached at Start.
            Events.Map(GetComponent<UIButton>().onClick, OnInfoClick);
        }

        protected override void PrepareBindings()
        {
            Bind(() => TitleText, vm => vm.TitleText);
            Bind(() => AmmountText, vm => vm.AmmountText);
            Bind(() => IconId, vm => vm.IconId);
            Bind(() => Size, vm => vm.Size);
            Bind(() => IconPosition, vm => vm.IconPosition);
            Bind(() => EnableGlow, vm => vm.EnableGlow);
        }

        public string TitleText
        {
            get { return _titleLabel.text; }
            set { _titleLabel.text = value; }
        }

        public string AmmountText
        {
            get { return _ammountLabel.text; }
            set { _ammountLabel.text = value; }
        }

        /// <summary>
        /// The icon is loaded by id through LoadTexture, whereas the dialogs load their icons from
        /// URLs. The id is cached so the getter returns the requested id.
        /// </summary>
        public string IconId
        {
            get { return _iconId; }
            set
            {
                _iconId = value;
                _iconTextureLoader.LoadTexture(value, false);
            }
        }

        public Vector3 IconPosition
        {
            get { return _iconTexture.transform.localPosition; }
            set { _iconTexture.transform.localPosition = value; }
        }

        /// <summary>
        /// Glow visibility is the glow sprite's own active flag.
        /// </summary>
        public bool EnableGlow
        {
            get { return _glowSprite.gameObject.activeSelf; }
            set { _glowSprite.gameObject.SetActive(value); }
        }

        /// <summary>
        /// The icon is kept square: a Size of 64 sets both width and height to 64, and the getter
        /// reports the width.
        /// </summary>
        public int Size
        {
            get { return _iconTexture.width; }
            set { 
                _iconTexture.width = value;
                _iconTexture.height = value;
            }
        }

        private void OnInfoClick()
        {
            // The reward is read from the view model at click time, so the dialog shows the
            // description of the currently bound reward.
            Use<IInfoDialogService>().ShowInfoDialog(ViewModel.RecievedReward.Description, null);
        }
    }
}
