namespace Guilds
{
	using UnityEngine;
	using UnityEngine.UI;
	using GuildChat.uGUI;
	using Guilds.Models;
	using Garsatia.Gui;

	/// <summary>
	/// A player's line in the guild chat: the sender's panel, the text, and the mark of the
	/// player's own lines. A click on someone else's line opens the context menu on the sender.
	/// </summary>
	[MediatorUgui(0.5f)]
	[PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(TextMessageView), "TextMessage")]
	public class TextMessageView : MessageBaseView<TextMessageViewModel, Guilds.Models.Messages.Chat.TextMessage>
	{
		[SerializeField]
		private Text messageLabel;

		[SerializeField]
		private UserPanelView userPanel;

		[SerializeField]
		private GameObject mineMark;

		[SerializeField]
		private Button contextMenuButton;

		public UserId UserId
		{
			get { return userPanel.ViewModel.UserId; }
			set { userPanel.ViewModel.UserId = value; }
		}

		public string MessageText
		{
			get { return messageLabel.text; }
			set { messageLabel.text = value; }
		}

		public bool IsMineMessage
		{
			get { return mineMark.activeSelf; }
			set
			{
				mineMark.SetActive(value);
				contextMenuButton.interactable = !value;
			}
		}

		public override void OnCreate()
		{
			base.OnCreate();
			contextMenuButton.onClick.AddListener(OnContextMenuClick);
		}

		private void OnContextMenuClick()
		{
			if (ViewModel.IsMineMessage)
				return;
			Use<IGuiManager>().CreateView<MessageContextMenuView>(null, null, ViewModel.CreateContextMenuViewModel());
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			this.Bind<string>(() => MessageText, vm => vm.MessageText);
			this.Bind<bool>(() => IsMineMessage, vm => vm.IsMineMessage);
			this.Bind<UserId>(() => UserId, vm => vm.UserId);
		}
	}
}
