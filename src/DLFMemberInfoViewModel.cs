// DLFMemberInfoViewModel: the league member (or the player) a map popup shows, with its guild, its drop-down (fight a member, go home from one's own island, visit) and what those buttons do.
using System.Collections.Generic;
using Common.Models;
using Guilds.Models;

public class DLFMemberInfoViewModel : ViewModelBase
{
    public enum Buttons
    {
        Fight,
        GoHome
    }

    public DLFMemberInfoViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    public IPlayerModel PlayerModel { get; set; }

    public DLFEnemyModel EnemyModel { get; set; }

    /// <summary>The emblem of the guild shown: the member's, or the player's own.</summary>
    public Emblem GuildEmblem
    {
        get
        {
            if (EnemyModel != null)
                return EnemyModel.GuildEmblem;
            Guild guild = Use<IDataCenter>().Guild.CurrentGuild;
            return guild == null ? null : guild.Emblem;
        }
    }

    public string GuildName
    {
        get
        {
            if (EnemyModel != null)
                return EnemyModel.Guild == null ? null : EnemyModel.Guild.Name;
            Guild guild = Use<IDataCenter>().Guild.CurrentGuild;
            return guild == null ? null : guild.Name;
        }
    }

    public void Clear()
    {
        PlayerModel = null;
        EnemyModel = null;
    }

    /// <summary>A member's popup offers the fight and a visit; the player's own, going home.</summary>
    public DropDownGuildScenarioViewModel CreateDropDownScenarioViewModel()
    {
        var dropDown = new DropDownGuildScenarioViewModel(ScreenName.League, _container, _viewModelFactory);
        var buttons = new List<DropDownValue>();
        if (EnemyModel != null)
            buttons.Add(new DropDownValue((int)Buttons.Fight, "fight", type: typeof(Buttons)));
        else
            buttons.Add(new DropDownValue((int)Buttons.GoHome, "go_home", type: typeof(Buttons)));
        dropDown.Initialize(buttons, null, DropDownSide.Right, ArrowAlign.Middle);
        if (EnemyModel != null)
        {
            dropDown.HybridId = EnemyModel.Id;
            dropDown.UserName = EnemyModel.Name;
            dropDown.GuildInfo = EnemyModel.Guild;
            dropDown.AddStandartButtons(DropDownGuildScenarioViewModel.StandartButton.Visit);
        }
        return dropDown;
    }

    /// <summary>
    /// The popup's part of a visit picked in its drop-down: none. The drop-down's scenario
    /// (DropDownGuildsScenario) has already made the visit through its standard actions before it
    /// hands the result to the popup, which has cleared this view model by then.
    /// </summary>
    public void Visit()
    {
    }

    public void GoHome()
    {
        Use<IScreenMapServices>().GoHome();
    }
}
