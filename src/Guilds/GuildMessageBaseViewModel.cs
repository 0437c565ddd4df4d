using Guilds.Models;
using Guilds.Models.Messages;

namespace Guilds
{
/// <summary>
/// A message card that shows a guild: GetGuildInfo loads it (from the cache or the guild directory)
/// and NotifyPropertyChangedOnGuildLoaded runs once it has loaded.
/// </summary>
public abstract class GuildMessageBaseViewModel<TD> : MessageBaseViewModel<TD> where TD : Message, new()
{
	private GuildInfo _loading;

	protected GuildMessageBaseViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
	{
	}

	public GuildInfo GuildInfo { get; protected set; }

	protected void GetGuildInfo(SId<Guild> guildId)
	{
		if (_loading != null)
		{
			Binder.Release(_loading, i => i.Loaded);
			_loading = null;
		}
		GuildInfo = Use<IInfoLoadingService>().GetGuildFromCacheOrDownload(guildId);
		if (GuildInfo.Loaded)
		{
			NotifyPropertyChangedOnGuildLoaded();
			return;
		}
		_loading = GuildInfo;
		Binder.BindProperty(_loading, i => i.Loaded, OnGuildLoaded);
	}

	private void OnGuildLoaded(bool oldValue, bool newValue)
	{
		if (!newValue) return;
		Binder.Release(_loading, i => i.Loaded);
		_loading = null;
		NotifyPropertyChangedOnGuildLoaded();
	}

	protected virtual void NotifyPropertyChangedOnGuildLoaded()
	{
	}
}
}
