using UnityEngine;
using UnityEngine.UI;
using System;

namespace Guilds
{
    using Common.Models;
    using Garsatia.Gui;
    using Guilds.Models;
    using Guilds.Models.Messages.Chat;
    using Guilds.Models.Services;
    using Guilds.SharedLogic;
    using GuildChat;
    using GuildChat.uGUI;
    using Holoville.HOTween;
    using uGUI;
    using uGUI.Carousel;

    [MediatorUguiAttribute(0.5f)]
    [Garsatia.Gui.PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(HelpRequestMessageView), "HelpRequestMessage")]
    public class HelpRequestMessageView : MessageBaseView<HelpRequestMessageViewModel, HelpRequestMessage>, IAnimatedMessage
    {
        private Color activeColor = new Color32(100, 200, 200, 255);
        private Color inactiveColor = new Color32(57, 121, 121, 255);

        [SerializeField] private UserPanelView userPanel;
        [SerializeField] private Text progressLabel;
        [SerializeField] private Button btnHelp;
        [SerializeField] private ProgressBarSimple progressBar;
        [SerializeField] private RawImage spriteResource;
        [SerializeField] private Image background;

        protected bool deletingAnimationInProcess; 
        protected float animationDuration = 2f;

        private bool isHide;
        private string recourceIconName;
        private int progress;

        /// <summary>
        /// A card receiving new data while still marked hidden gets its full scale and active color
        /// back, so it does not appear shrunk and grey.
        /// </summary>
        public override IData Data
        {
            get
            {
                return ViewModel.Data;
            }
            set
            {
                ViewModel.Data = value;

                if (isHide)
                {
                    ResetAnimation();
                }
            }
        }

        #region Bind Properties

        public UserId UserId
        {
            get
            {
                return userPanel.ViewModel.UserId;
            }
            set
            {
                userPanel.ViewModel.UserId = value;
                // The user on a help request is always shown as a member.
                userPanel.ViewModel.IsMember = true;
            }
        }

        public string RecourceIconName
        {
            get
            {
                return recourceIconName;
            }
            // The icon stays hidden until its texture arrives. If loading yields null, it stays
            // hidden.
            set
            {
                recourceIconName = value;
                spriteResource.gameObject.SetActive(false);
                this.Use<IResourceStorage>().Get<Texture>(value, this, OnIconLoaded, false, true);
            }
        }

        public bool AvtiveHelpButton
        {
            get
            {
                return btnHelp.gameObject.activeSelf;
            }
            set
            {
                btnHelp.gameObject.SetActive(value);
            }
        }

        public int Progress
        {
            get
            {
                return progress;
            }
            set
            {
                progress = value;
                // Example: progress 3 with MaxProgress 5 shows "3/5" and fills the bar to 0.6. The
                // 1.0f factor keeps 3/5 from becoming integer division, which would give 0.
                this.progressLabel.text = string.Format("{0}/{1}", value, ViewModel.MaxProgress);
                this.progressBar.Progress = 1.0f * value / ViewModel.MaxProgress;
            }
        }

        public bool BlockButtons
        {
            get
            {
                return !btnHelp.interactable;
            }
            set
            {
                btnHelp.interactable = !value;
            }
        }

        #endregion

        public override void OnCreate()
        {
            base.OnCreate();
            btnHelp.onClick.AddListener(TryHelp);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            this.Bind(() => this.UserId, vm => vm.UserId);
            this.Bind(() => this.Progress, vm => vm.Progress);
            this.Bind(() => this.AvtiveHelpButton, vm => vm.AvtiveHelpButton);
            this.Bind(() => this.RecourceIconName, vm => vm.RecourceIconName);
            this.Bind(() => this.BlockButtons, vm => vm.BlockButtons);
        }

        public void ResetAnimation()
        {
            isHide = false;

            HOTween.Kill(transform);
            HOTween.Kill(background);
            background.color = activeColor;
            var rect = transform as RectTransform;

            rect.localScale = Vector3.one;
        }

        public void StartShowAnimation()
        {
            isHide = false;

            HOTween.Kill(transform);
            HOTween.Kill(background);
            background.color = activeColor;

            var rect = transform as RectTransform;

            // A centred pivot makes the card grow around its middle. It goes from zero to full
            // scale over animationDuration after a 0.05 s delay.
            rect.pivot = new Vector2(0.5f, 0.5f);
            rect.localScale = Vector3.zero;

            HOTween.To(rect, animationDuration, new TweenParms().Prop("localScale", Vector3.one).Delay(0.05f));
        }

        public void StartHideAnimation()
        {
            isHide = true;

            HOTween.Kill(transform);
            HOTween.Kill(background);

            var rect = transform as RectTransform;

            // The scale shrinks to zero after a 0.15 s delay. The colour fade to inactiveColor
            // starts at once, and both run over animationDuration.
            rect.pivot = new Vector2(0.5f, 0.5f);

            HOTween.To(rect, animationDuration, new TweenParms().Prop("localScale", Vector3.zero).Delay(0.15f).OnComplete(() => isHide = true));
            HOTween.To(background, animationDuration, new TweenParms().Prop("color", inactiveColor));
        }

        public void TryHelp()
        {
            var result = ViewModel.HelpAvailabilityResult;

            // Checked before IsOk because a resource shortage also counts as not OK, yet it gets
            // its own dialog.
            if (result == ErrorCode.NotEnoughResources)
            {
                ShowNotEnoughResources();
                return;
            }
            else if (!result.IsOk())
            {
                ShowUnavailableHelp();
                return;
            }

            ViewModel.TryHelp();
        }

        private void OnIconLoaded(Texture tex)
        {
            if (tex == null)
            {
                return;
            }

            spriteResource.gameObject.SetActive(true);
            spriteResource.texture = tex;
        }

        private void ShowNotEnoughResources()
        {
            var caption = this.Use<ILocale>().GetString("not_enough_resources_for_help_title");
            var message = this.Use<ILocale>().GetString("not_enough_resources_for_help");

            // Informational dialog with a single close button. The help attempt is not sent.
            var builder = this.Use<IGuiManager>().ShowDialog<DialogYesNoMediator>();
            builder.InitOK(caption, message, "close", accentMessage: false);
        }

        private void ShowUnavailableHelp()
        {
            var caption = this.Use<ILocale>().GetString("help_request");
            var message = this.Use<ILocale>().GetString("unavailable_help");

            var builder = this.Use<IGuiManager>().ShowDialog<DialogYesNoMediator>();
            builder.InitOK(caption, message, "close", accentMessage: false);
        }
    }
}
