/*
 * Shows guild announcements in a scroll list as a child component, with ScrollViewLargeMode bound
 * from the view model. The property setter only stores a clip region. The one-time late-update
 * hook then applies that region to the panel, rebuilds the layout and resets the scroll position.
 */
using Garsatia.Core.Config;
using Garsatia.Gui;
using Guilds.Models;
using UnityEngine;

/// <summary>
/// Guild Events Mediator
/// </summary>
[PlatformSpecificView(RunPlatform.Develop | RunPlatform.Android | RunPlatform.iOS | RunPlatform.Amazon | RunPlatform.Wp, typeof(GuildEventsMediator), "DialogGuilds")]
public class GuildEventsMediator : SubListView<GuildEventsViewModel, GuildEventScrollElementViewModel,GuildEventScrollElementMediator>
{
    #region Editor fields

	[SerializeField] private Layout _layout;
    [SerializeField] private UIScrollView _scrollView;
	[SerializeField] private GameObject _scrollNotItems;

	#endregion

    private Vector4 _deferredBaseClipRegion;

    #region Override methods

    protected override void PrepareBindings()
    {
        base.PrepareBindings();

        this.Bind(() => ScrollViewLargeMode,
            vm => vm.ScrollViewLargeMode
        );
    }
    protected override void OnOnceLateUpdate()
    {
        // The stored region is applied before the layout and scroll reset, so both of them run
        // against the new panel size.
        _scrollView.panel.baseClipRegion = _deferredBaseClipRegion;
        _layout.ResetElements();
        _layout.Reposition(true, 1);
        _scrollView.ResetPosition();
    }
    #endregion

    #region View methods

    public override GameObject NoItemsLabel
    {
        get { return _scrollNotItems; }
    }

    public override Transform ContentTransform
    {
        get { return _layout.transform; }
    }
    #endregion

    #region View model properties

    public override ViewType ViewType
    {
        get {return ViewType.ChildComponent; }
    }

    public bool ScrollViewLargeMode
    {
        get
        {
            // Only a height of 450 counts as large mode, so the default zero vector, before any
            // set, reads as false.
            return _deferredBaseClipRegion.w == 450f;
        }

        set
        {
            // Both regions share a bottom edge at y −280 (−55−225 and −85−195). Large mode raises
            // the top edge from 110 to 170.
            if(value)
                _deferredBaseClipRegion = new Vector4(0, -55, 600, 450);
            else
                _deferredBaseClipRegion = new Vector4(0, -85, 600, 390);
        }
    }

    #endregion
}
