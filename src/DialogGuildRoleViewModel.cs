// DialogGuildRoleViewModel: the view model of the dialog that changes a guild member's role; it holds the member it is opened for.
using Guilds.Models;
using Guilds.Models.Services;
using Guilds.SharedLogic;

public class DialogGuildRoleViewModel : ViewModelBase
{
    public DialogGuildRoleViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    public UserInfo User { get; set; }

    /// <summary>True when the shared logic lets the player give the member this role.</summary>
    public bool CanAssign(GuildRole role)
    {
        return Use<IGuildSharedLogicQueries>().CanAssignNewRole(Arguments(role)).IsOk();
    }

    public void Assign(GuildRole role)
    {
        Use<IGuildSharedLogicCommands>().AssignNewRole(Arguments(role));
    }

    private RoleChangingArguments Arguments(GuildRole role)
    {
        return new RoleChangingArguments { UserId = User.UserId, GuildRole = role };
    }
}
