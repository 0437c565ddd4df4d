/*
 * A drop-down dialog view model that also carries a settable event id.
 */
using Guilds.Models;
using Garsatia.Core.Config;

public class GuildEventDropDownVM : DropDownDialogViewModel
{
    public GuildEventDropDownVM(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    { }

    public int EventId { get; set; }
}
