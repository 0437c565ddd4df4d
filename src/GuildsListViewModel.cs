/*
 * Supplies the guild list shown by GuildsListMediator. A source function and a ready flag on a
 * notifying entity are set together, and when the flag becomes true FoundGuilds is announced.
 * Reading FoundGuilds evaluates the source, keeps at most _maxItemsCount entries (100 unless
 * changed) and caches them for place lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Guilds.Models;
using Parsing;

public class GuildsListViewModel : ViewModelBase
{
	private int _maxItemsCount = 100;
	private Func<IEnumerable<IGuildInfo>> _source;
	private INotifyingEntity _sourceBindingEntity;
	private IGuildInfo[] _currentGuilds;





	public GuildsListViewModel(IServiceContainer container, IViewModelFactory factory)
		: base(container, factory)
	{
	}





	public bool InTop
	{
		get;
		set;
	}
	internal IViewModel CreateElementVm(IGuildInfo item)
	{
		var vm = CreateChildViewModel<GuildInfoVM>();
		vm.Parents.Add(this);
		vm.GuildInfo = item;
		vm.TopPositionAvailable = InTop;
		vm.Parents.Add(this);
		return vm;
	}
	internal int GetPlaceInTop(IGuildInfo guild)
	{
		// Returns a 1-based place from the last FoundGuilds snapshot: the third guild gives 3, and
		// a guild not in it gives 0. FoundGuilds must have been read first.
		return Array.IndexOf(_currentGuilds, guild) + 1;
	}





	internal IEnumerable<IGuildInfo> FoundGuilds
	{
		get
		{
			_currentGuilds = _source == null? new IGuildInfo[0] : _source().Take(_maxItemsCount).ToArray();
			return _currentGuilds;
		}
	}
	internal void SetMaxItemsCount(int count)
	{
		_maxItemsCount = count;
	}
	internal void SetGuildsSource()
	{
		SetGuildsSource(() => Use<IDataCenter>().Guild.GuildHouse.GuildSearchResults.Select(p => p.Value).Cast<IGuildInfo>(), 
			Use<IDataCenter>().Guild.GuildHouse,
			gh => gh.GuildSearchFinished);
	}
	internal void SetGuildsSource<TEntity>(Func<IEnumerable<IGuildInfo>> source, TEntity bindingEntity, System.Linq.Expressions.Expression<Func<TEntity, bool>> enityIsReadyFlag)
		where TEntity : INotifyingEntity
	{
		// Releasing the previous binding first leaves a single entity driving updates, and only a
		// true flag value triggers a refresh.
		if (_sourceBindingEntity != null)
		{
			Binder.Release(_sourceBindingEntity);
		}
		_source = source;
		_sourceBindingEntity = bindingEntity;
		Binder.BindProperty(bindingEntity, enityIsReadyFlag, 
			(o, n) =>
			{
				if (n)
				{
					PropertyChanged(() => FoundGuilds);
				}
			});
	}
}
