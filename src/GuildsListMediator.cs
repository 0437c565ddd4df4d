/*
 * Unity view that shows a list of guilds in a vertical, reversed carousel. Awake builds the
 * carousel handler with no items, and PrepareBindings ties Guilds to the view model's FoundGuilds;
 * each new value refills the carousel and jumps to the first element. The carousel calls
 * CreateElementMediator for each item, which builds a view through the GUI manager around a child
 * view model from GuildsListViewModel.
 */
using System.Collections.Generic;
using System.Linq;
using Garsatia.Core.Config;
using Garsatia.Gui;
using Guilds.Models;
using UnityEngine;

[PlatformSpecificView(RunPlatform.Develop | RunPlatform.Android | RunPlatform.iOS | RunPlatform.Amazon | RunPlatform.Wp, typeof(GuildsListMediator), "GuildsList")]
public class GuildsListMediator : View<GuildsListViewModel>, ICarouselItemFactory<IGuildInfo>
{
	[SerializeField] private UIScrollView _scrollView;
	[SerializeField] private UIGrid _grid;
	[SerializeField] private UIPanel _scrollViewPanel;
	private IGuildInfo[] _guilds;
	protected CarouselHandler<IGuildInfo> _carouselHandler;





	public override ViewType ViewType
	{
		get
		{
			return ViewType.ChildComponent;
		}
	}





	/// <summary>
	/// Lets a parent resize the visible area of the scroll panel.
	/// </summary>
	public void SetScrollViewPanelClipRegion(Vector4 clipRegion)
	{
		_scrollViewPanel.baseClipRegion = clipRegion;
	}





	private void Awake()
	{
		InitializeCarouselHandler();
	 }

	private void InitializeCarouselHandler()
	{
		_carouselHandler = new CarouselHandler<IGuildInfo>(_scrollView, _grid, this, false, true)
		{
			ScrollType = ScrollType.Vertical, 
			ReverseDirection = true, 
			AlignIfFits = CarouselAlign.START
		};
		_carouselHandler.SetItems(new IGuildInfo[]{}, true);
	}
	protected override void PrepareBindings()
	{
		base.PrepareBindings();
		Bind(()=> Guilds, vm => vm.FoundGuilds);
	}

	public IEnumerable<IGuildInfo> Guilds
	{
		get
		{
			return _guilds;
		}
		set
		{
			// The sequence is copied to an array once, so the carousel and the getter share one
			// snapshot. This needs Awake to have created the handler, and a null value throws.
			_guilds = value.ToArray();
			_carouselHandler.SetItems(_guilds, true);
			_carouselHandler.GotoElement(0, 0, 0);
		}
	}
	


	public ICarouselItem<IGuildInfo> CreateElementMediator(GameObject parent, IGuildInfo item, GameObject pref = null)
	{
		var view = Use<IGuiManager>().CreateView<GuildScrollElementMediator>(parent.gameObject, null, ViewModel.CreateElementVm(item));
		return view;
	}
}
