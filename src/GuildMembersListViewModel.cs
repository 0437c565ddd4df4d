/*
 * Loads the member list of one guild and exposes it as ranked MemberData once everything has
 * loaded. Assigning GuildInfo, or calling Update, which assigns the same value again, drops all
 * bindings and starts over. For the player's own guild it uses the live CurrentGuild and requests
 * the data again whenever its GuildMembers change. For another guild it fetches the guild info and
 * waits for Loaded. RequestData then fetches each member's user info and watches their Loaded
 * flags until IsReady holds.
 */
using System.Collections.Generic;
using System.Linq;



using Guilds.Models;


public class GuildMembersListViewModel : ViewModelBase
{
	private IGuildInfo _guildInfo;
	private List<UserInfo> _guildMembers = new List<UserInfo>();


	public GuildMembersListViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
	{
	}

	public void Update()
	{
		GuildInfo = _guildInfo;
	}

	public IGuildInfo GuildInfo
	{
		get { return _guildInfo; }
		set
		{
			_guildInfo = value;
			OnGuildChanged();
		}
	}

	private Guild CurrentGuild
	{
		get { return this.Use<IDataCenter>().Guild.CurrentGuild; }
	}

	private void OnGuildChanged()
	{
		Clear();

		if (_guildInfo == null) return;
		if (IsSelfGuild())
		{
			Binder.BindDictionary(CurrentGuild, g => g.GuildMembers, (e, k, i) => { RequestData(); });
			_guildInfo = CurrentGuild;
			RequestData();
		}
		else
		{
			// Replaces _guildInfo with the cached or downloading object, so later reads use it
			// instead of the value passed in.
			_guildInfo = this.Use<IInfoLoadingService>().GetGuildFromCacheOrDownload(_guildInfo.GuildId);
			if (!_guildInfo.Loaded)
			{
				Binder.BindProperty(_guildInfo, i => i.Loaded, GuildInfoLoaded);
				// Raised so the view shows its loading state while the guild info downloads.
				PropertyChanged(() => IsReady);
			}
			else
			{
				RequestData();
			}
		}
	}

	private void GuildInfoLoaded(bool oldVal, bool newVal)
	{
		if (newVal == false) return;
		RequestData();
	}

	private void RequestData()
	{

		var memberIds = IsSelfGuild() ?
			CurrentGuild.GuildMembers.Select(p => p.Key).ToList() :
			_guildInfo.Members.ToList();

		_guildMembers = this.Use<IInfoLoadingService>().GetUsersFromCacheOrDownload(memberIds);

		if (IsReady) PropertyChanged(() => IsReady);
		else
		{
			// CheckIsReady runs on each flag change but notifies only once every member has
			// loaded.
			foreach (var mem in _guildMembers) Binder.BindProperty(mem, gm => gm.Loaded, (o, n) => CheckIsReady());
		}
	}

	private void CheckIsReady()
	{
		if (IsReady == false) return;
		// Drops the per-member Loaded bindings once all have loaded, so later flag changes no
		// longer call CheckIsReady.
		_guildMembers.ForEach(mem => Binder.Release(mem, m => m.Loaded));
		PropertyChanged(() => IsReady);
	}

	public bool IsReady
	{
		get { return _guildInfo != null && _guildInfo.Loaded && _guildMembers.All(m => m.Loaded); }
	}

	public List<MemberData> Data
	{
		get
		{
			if (!IsReady) return new List<MemberData>();
			// Each call builds new MemberData objects with Order 0 and no guild member record; the
			// ranking below fills Order in.
			var res = _guildMembers.Select(u => new MemberData(u, 0, null)).ToList();

			if (IsSelfGuild()) res.ForEach(md => md.GuildMember = CurrentGuild.GuildMembers.ContainsKey(md.UserInfo.UserId) ? CurrentGuild.GuildMembers[md.UserInfo.UserId] : null);
			// Ranks by role, then level, then token count, all descending. For example, three
			// members get Order 1, 2 and 3 in that sort order.
			var ordered = res.OrderByDescending(p => p.Role)
						.ThenByDescending(p => p.UserInfo.Level)
						.ThenByDescending(p => p.UserInfo.TokenCount)
						.ToList();

			for (var i = 0; i < ordered.Count; i++)
				ordered[i].Order = (i + 1);

			return ordered;
		}
	}

	private bool IsSelfGuild()
	{
		return this.Use<IDataCenter>().Guild.CurrentGuild != null && this.Use<IDataCenter>().Guild.CurrentGuild.GuildId.Value == _guildInfo.GuildId.Value;
	}

	public GuildMemberViewModel CreateElementViewModel(MemberData item)
	{
		var element = this.CreateChildViewModel<GuildMemberViewModel>();
		// The parent link lets a row's role change find this list and call Update.
		element.AddParent(this);

		return element;
	}

	void Clear()
	{
		Binder.Release();
	}

	protected override void OnDispose()
	{
		Binder.Release();
		base.OnDispose();
	}

}
