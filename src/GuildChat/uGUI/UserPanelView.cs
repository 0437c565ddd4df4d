/*
 * Shows a user's name and level on two labels. The bindings copy the view model's UserName and
 * Level into the label texts, and the view reports itself as a child component.
 */
using UnityEngine;
using UnityEngine.UI;
using Garsatia.Gui;

namespace GuildChat.uGUI
{
	/// <summary>
	/// A user's name and level on a message card, set through ViewModel.UserId.
	/// </summary>
	public class UserPanelView : View<UserPanelViewModel>
	{
		[SerializeField]
		private Text nameLabel;

		[SerializeField]
		private Text levelLabel;

		public string UserName
		{
			get { return nameLabel.text; }
			set { nameLabel.text = value; }
		}

		public string Level
		{
			get { return levelLabel.text; }
			set { levelLabel.text = value; }
		}

		public override ViewType ViewType { get { return ViewType.ChildComponent; } }

		protected override void PrepareBindings()
		{
			base.PrepareBindings();
			this.Bind<string>(() => UserName, vm => vm.UserName);
			this.Bind<string>(() => Level, vm => vm.Level);
		}
	}
}
