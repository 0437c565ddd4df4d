/*
 * Shows a reply to a guild invitation in chat: a text, the responder's user panel, a background
 * color, and an add or remove icon, all bound from the view model. The background is not a
 * serialized field. OnCreate takes it from the Image on the same GameObject, and the
 * BackgroundColor property needs that component to be present.
 */
using Garsatia.Core.Config;
namespace Guilds
{
	using UnityEngine;
	using UnityEngine.UI;
	using GuildChat.uGUI;
    using Guilds.Models;
	using Garsatia.Gui;

    /// <summary>
    /// Invitation response message view.
    /// </summary>
    [MediatorUgui(0.5f)]
	[PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All,typeof(InvitationResponseMessageView), "InvitationResponseMessage")]
	public class InvitationResponseMessageView : MessageBaseView<InvitationResponseMessageViewModel, Guilds.Models.Messages.Incoming.InvitationResponseMessage>
	{
		[SerializeField]
		private Text messageLabel;
		
		[SerializeField]
		private UserPanelView userPanel;
		
		[SerializeField]
		private Image requestIcon;
		
		[SerializeField]
		private Sprite spriteAdd;
		
		[SerializeField]
		private Sprite spriteDel;
		
		private Image background;
		
		public string MessageText
		{
			get { return messageLabel.text; }
			set { messageLabel.text = value; }
		}
		
		public Guilds.Models.UserId UserId
		{
			get { return userPanel.ViewModel.UserId; }
			set { userPanel.ViewModel.UserId = value; }
		}
		
		public Color BackgroundColor
		{
			get { return background.color; }
			set { background.color = value; }
		}
		
		/// <summary>
		/// True shows spriteAdd and false shows spriteDel; the getter compares the current sprite
		/// with spriteAdd, so any other sprite reads as false.
		/// </summary>
		public bool IsSpriteAdd
		{
			get { return requestIcon.sprite == spriteAdd; }
			set { requestIcon.sprite = value ? spriteAdd : spriteDel; }
		}
		
		public override void OnCreate()
		{
			base.OnCreate();
			background = GetComponent<Image>();
		}
		
		protected override void PrepareBindings()
		{
			base.PrepareBindings();
			
			this.Bind<string>(() => MessageText, vm => vm.MessageText);
			this.Bind<UserId>(() => UserId, vm => vm.UserId);
			this.Bind<Color>(() => BackgroundColor, vm => vm.BackgroundColor);
			this.Bind<bool>(() => IsSpriteAdd, vm => vm.IsSpriteAdd);
		}
	}
}
