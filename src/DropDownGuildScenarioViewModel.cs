/*
 * Adds guild-related standard buttons for one user to the drop-down scenario data.
 * AddStandartButtons appends the Visit, invite and guild-info entries only when the flag is
 * requested and its check passes. Each entry stores the flag's int as Id and
 * typeof(StandartButton) as Type, so the scenario can recognize it later. After a selection,
 * UseStandartActions checks the condition again. A visit is started here. For the other two
 * buttons StandartActionRequired is published, and the scenario binds to it to open a dialog.
 * InviteInGuild sends the invitation built from HybridId and ScreenName.
 */
using System;
using System.Linq;
using Common.Models;
using GameData.Models.Map;
using Guilds.Models;
using Guilds.Models.Services;
using Guilds.SharedLogic;
using UnityEngine;

public class DropDownGuildScenarioViewModel : DropDownButtonScenarioViewModel
{
    private const string VisitButtonLocale = "goto_friend";
    private const string GuildInviteLocale = "invite_to_guild";
    private const string ShowGuildInfoButtonLocale = "show_guild";

    public DropDownGuildScenarioViewModel(ScreenName name, IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
        ScreenName = name;
    }
    
    public UserId HybridId { get; set; }

    public string UserName { get; set; }

    public IGuildInfo GuildInfo { get; set; }

    public ScreenName ScreenName { get; private set; }

    internal StandartButton StandartActionRequired { get; private set; }

    /// <summary>
    /// Appends to ButtonValues, so Initialize must have run first. Example: passing Visit |
    /// ShowGuildInfo (64 | 256 = 320) tests only those two flags.
    /// </summary>
    internal void AddStandartButtons(StandartButton buttons)
    {
        if (buttons.HasFlag(StandartButton.Visit) && CanVisit())
        {
            ButtonValues.Add(new DropDownValue((int)StandartButton.Visit, VisitButtonLocale, type: typeof(StandartButton)));
        }
        if (buttons.HasFlag(StandartButton.InviteInGuild) && CanGuildInvite() && !IsSelf())
        {
            ButtonValues.Add(new DropDownValue((int)StandartButton.InviteInGuild, GuildInviteLocale, type: typeof(StandartButton)));
        }
        if (buttons.HasFlag(StandartButton.ShowGuildInfo) && CanShowGuildInfo())
        {
            ButtonValues.Add(new DropDownValue((int)StandartButton.ShowGuildInfo, ShowGuildInfoButtonLocale, type: typeof(StandartButton)));
        }
    }

    /// <summary>
    /// Each case repeats its Can check at the moment of the click. Values outside the three cases
    /// do nothing.
    /// </summary>
    internal void UseStandartActions(StandartButton result)
    {
        switch (result)
        {
            case StandartButton.Visit:
                if (!CanVisit()) break;
                Locator.VisitUserHybridId = HybridId;
                Use<ISceneUpdater>().SkipAuthentication = true;
                // Switches room directly only when already in the main scene (read before CloseMap, which loads the main
                // scene from the arena, whose start then visits VisitUserHybridId).
                bool inMainScene = Use<ISceneUpdater>().CurrentScene == GameScene.Main;
                Use<IScreenMapServices>().CloseMap();
                if (inMainScene)
                {
                    Use<ISwitchRoomController>().SwitchRoom(HybridId);
                }
                break;
            case StandartButton.InviteInGuild:
                if (!CanGuildInvite()) break;
                // The scenario's binding turns this change into opening the invite confirmation.
                StandartActionRequired = StandartButton.InviteInGuild;
                PropertyChanged(() => StandartActionRequired);
                break;
            case StandartButton.ShowGuildInfo:
                if (!CanShowGuildInfo()) break;
                StandartActionRequired = StandartButton.ShowGuildInfo;
                PropertyChanged(() => StandartActionRequired);
                break;
        }
    }

    /// <summary>
    /// Subscribed to the yes/no dialog's OnConfirm, so it runs when that event fires.
    /// </summary>
    internal void InviteInGuild(bool toggle)
    {
        Use<IGuildSharedLogicCommands>().Invite(CreateInvitationArguments());
    }

    private InvitationRequestArguments CreateInvitationArguments()
    {
        var args = new InvitationRequestArguments{InviteeId = HybridId, ScreenName = ScreenName};
        return args;
    }

    internal void InitDialogGuildsViewModel(DialogGuildsViewModel vm)
    {
        vm.GuildInfo = GuildInfo;
        // SearchResult is used only on the Top or Friends screen for a guild that is not the
        // player's own. Every other case gets Full.
        vm.ContentCases = (ScreenName == ScreenName.Top || ScreenName == ScreenName.Friends)
                          && !IsMine ? DialogGuildsViewModel.EContentCases.SearchResult 
                                     : DialogGuildsViewModel.EContentCases.Full;
    }

    public bool IsMine
    {
        get
        {
            // False when the player has no current guild. Otherwise the two guild id values are
            // compared.
            return Use<IDataCenter>().Guild.CurrentGuild != null
                   && Use<IDataCenter>().Guild.CurrentGuild.GuildId.Value == GuildInfo.GuildId.Value;
        }
    }

    bool IsSelf()
    {
        return HybridId == Use<IConfig>().UserId;
    }

    bool CanGuildInvite()
    {
        // An empty id means there is no user to invite, so the shared-logic query is skipped.
        if (HybridId.IsEmpty)
        {
            return false;
        }
        
        var result = Use<IGuildSharedLogicQueries>().CanInvite(CreateInvitationArguments());
        return result.IsOk();
    }

    bool CanShowGuildInfo()
    {
        // Requires guild info and at least one guild house object in the models pool.
        return GuildInfo != null
               && Use<IDataCenter>().ModelsPool.GetObjects<GuildHouseMapObjectModel>().Any();
    }

    bool CanVisit()
    {
        // The player cannot visit themselves or the owner of the map being shown.
        return !IsSelf() && HybridId != Use<ISocialManager>().MapOwnerId;
    }

    /// <summary>
    /// The flag values are 64, 128 and 256 and are combined with | when passed to
    /// AddStandartButtons.
    /// </summary>
    [Flags]
    internal enum StandartButton
    {
        None = 0,
        Visit = 1 << 6,
        InviteInGuild = 1 << 7,
        ShowGuildInfo = 1 << 8
    }
}
