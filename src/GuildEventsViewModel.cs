using Garsatia.Gui;
using Guilds.Models;

/// <summary>
/// Guild Events View Model
/// </summary>
public class GuildEventsViewModel : SubListVM<Announcement, GuildEventScrollElementViewModel>
{
    /// <summary>
    /// Subscribes before the first fill so later guild changes rebuild the list too.
    /// </summary>
    public GuildEventsViewModel(IServiceContainer container, IViewModelFactory factory)
	    : base(container,factory)
    {
        // subscribe to changes to the guild
        Binder.BindProperty(Use<IDataCenter>().Guild,
                            model => model.CurrentGuild,
                            (oldGuild, newGuild) =>
                                   {
                                       UpdateAnnouncment();
                                   });
        // update once
        UpdateAnnouncment();
    }

    #region BaseListVM overrides

    protected override void InitializeViewModel(Announcement item, GuildEventScrollElementViewModel viewModel)
    {
        viewModel.SetAnnouncement(item);
    }

    /// <summary>
    /// Arguments swapped so higher Ids sort first, putting newer announcements at the top.
    /// </summary>
    protected override int CompareViewModels(GuildEventScrollElementViewModel x, GuildEventScrollElementViewModel y)
    {
	    // Sort decending by Announcment ID to show newer events at the top
	    return y.Id.CompareTo(x.Id);
    }

    #endregion

    #region Helper methods

    private void UpdateAnnouncment()
    {
        // With no current guild the list is cleared rather than bound to a missing guild house.
        if (Use<IDataCenter>().Guild.CurrentGuild != null)
        {
            SetSource(Use<IDataCenter>().Guild.CurrentGuild.GuildHouse, p => p.Announcements);
        }
        else
        {
            Clear();
        }
    }

    #endregion

    #region View model properties

    public bool ScrollViewLargeMode
    {
	    get
	    {
		    // if there are no events for non writers => set large clip region
		    GuildMember member = Use<IDataCenter>().Guild.PlayerGuildMember;
            // A null member counts as a non-writer and gets the large scroll area.
            return member == null || !member.AllowWriteEvents;
	    }
    }
    #endregion
    
}
