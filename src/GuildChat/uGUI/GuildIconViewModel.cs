/*
 * Holds the guild a card shows. Setting it raises changes for Guild, Name and Emblem together, so
 * bound views refresh all three. With no guild, Name is empty and Emblem is null.
 */
using Guilds.Models;

namespace GuildChat.uGUI
{
	/// <summary>
	/// The guild a message card shows: its name and emblem.
	/// </summary>
	public class GuildIconViewModel : ViewModelBase
	{
		private IGuildInfo _guild;

		public GuildIconViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
		{
		}

		public IGuildInfo Guild
		{
			get { return _guild; }
			set
			{
				_guild = value;
				PropertyChanged(() => Guild);
				PropertyChanged(() => Name);
				PropertyChanged(() => Emblem);
			}
		}

		public string Name { get { return _guild != null ? _guild.Name : string.Empty; } }

		public Emblem Emblem { get { return _guild != null ? _guild.Emblem : null; } }
	}
}
