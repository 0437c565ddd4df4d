using UnityEngine;
using UnityEngine.UI;
using Garsatia.Gui;

namespace GuildChat.uGUI
{
	/// <summary>
	/// A guild's name on a message card, set through ViewModel.Guild.
	/// </summary>
	public class GuildIconView : View<GuildIconViewModel>
	{
		[SerializeField]
		private Text nameLabel;

		public string GuildName
		{
			get { return nameLabel.text; }
			set { nameLabel.text = value; }
		}

		public override ViewType ViewType { get { return ViewType.ChildComponent; } }

		protected override void PrepareBindings()
		{
			base.PrepareBindings();
			this.Bind<string>(() => GuildName, vm => vm.Name);
		}
	}
}
