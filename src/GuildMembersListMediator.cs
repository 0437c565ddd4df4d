/*
 * Hosts the scrolling list of guild member rows for a GuildMembersListViewModel. PrepareBindings
 * ties the UpdateElements setter to the view model's IsReady, so each readiness change refills the
 * carousel. When ready it gets the member data; otherwise it gets an empty set and the loading
 * indicator is shown. The carousel calls CreateElementMediator to build each row view with a fresh
 * child view model.
 */
using System.Linq;
using Common.Models;
using UnityEngine;
using Garsatia.Core.Config;
using Garsatia.Gui;
using Guilds.Models;

[PlatformSpecificView(RunPlatform.Develop | RunPlatform.Android | RunPlatform.iOS | RunPlatform.Amazon | RunPlatform.Wp, typeof(GuildMembersListMediator), "DialogGuilds")]
public class GuildMembersListMediator : View<GuildMembersListViewModel>, ICarouselItemFactory<MemberData>
{
	[SerializeField]
	private UIScrollView ScrollView;

	[SerializeField]
	private UIGrid Grid;

	[SerializeField]
	private GameObject Trobber;

	public bool UpdateElements
	{
		get { return ViewModel != null && ViewModel.IsReady; }
		set
		{
			// Creates the carousel lazily on the first update. Later calls reuse it.
			CreateCarousel();
			Trobber.SetActive(!value);
			if (value)
			{
				_carouselHandler.SetItems(ViewModel.Data.ToArray(), true);
			}
			else
			{
				_carouselHandler.SetItems(new MemberData[0], true);
			}
			// Scrolls back to the first element after every refill.
			_carouselHandler.GotoElement(0, 0, 0);
		}
	}

	protected CarouselHandler<MemberData> _carouselHandler;

	public override ViewType ViewType {
		get { return ViewType.ChildComponent; }
	}

	public ICarouselItem<MemberData> CreateElementMediator(GameObject parent, MemberData item, GameObject pref = null)
	{
		var element = this.Use<IGuiManager>().CreateView<GuildMemberScrollElementMediator>(parent, null, ViewModel.CreateElementViewModel(item));

		return element;
	}

	void CreateCarousel()
	{
		if (_carouselHandler != null) return;
		_carouselHandler = new CarouselHandler<MemberData>(ScrollView, Grid, this, false, true);
		_carouselHandler.ScrollType = ScrollType.Vertical;
		_carouselHandler.ReverseDirection = true;
		_carouselHandler.AlignIfFits = CarouselAlign.START;
	}

	protected override void PrepareBindings()
	{
		this.Bind(() => UpdateElements, vm => vm.IsReady);
	}
}
