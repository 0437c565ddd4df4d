using Guilds.Models;

namespace GuildChat.uGUI
{
    /// <summary>
    /// The guild a private chat message is about: its name and level.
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
                PropertyChanged(() => Level);
            }
        }

        public string Name
        {
            get { return _guild != null ? _guild.Name : string.Empty; }
        }

        public string Level
        {
            get { return _guild != null ? _guild.Level.ToString() : string.Empty; }
        }
    }
}
