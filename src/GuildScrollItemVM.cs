/*
 * A drop-down dialog view model carrying the guild info that the show button hands to subscribers.
 */
using Garsatia.Core.Config;
using Guilds.Models;

public class GuildScrollItemVM : DropDownDialogViewModel
{
    public GuildScrollItemVM(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    { }

    public IGuildInfo data;
}
