// Guilds dialog: the pages (guild info, members, announcements with their input, search,
// create, settings, emblem) under their tabs, shown by the view model's ContentCases. The pages are
// child views, so their view models have this dialog's model as parent; the create and settings pages
// sit in the shared editor (description, type, level) beside its emblem icon, whose models they use.
using System.Collections.Generic;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.Develop | RunPlatform.Android | RunPlatform.iOS | RunPlatform.Amazon | RunPlatform.Wp, typeof(DialogGuildsMediator), "DialogGuilds")]
public class DialogGuildsMediator : View<DialogGuildsViewModel>
{
    [SerializeField] private UIButton _closeButton;

    [SerializeField] private DialogGuildsTab _infoTab;
    [SerializeField] private DialogGuildsTab _membersTab;
    [SerializeField] private DialogGuildsTab _eventsTab;
    [SerializeField] private DialogGuildsTab _searchTab;
    [SerializeField] private DialogGuildsTab _createTab;

    [SerializeField] private GuildInfoMediator _info;
    [SerializeField] private GuildMembersListMediator _members;
    [SerializeField] private GuildEventsMediator _events;
    [SerializeField] private GuildEventInputMediator _eventInput;
    [SerializeField] private GuildSearchMediator _search;
    [SerializeField] private GuildCreateMediator _create;
    [SerializeField] private GuildChangeMediator _edit;
    [SerializeField] private GuildEmblemMediator _emblem;
    [SerializeField] private GuildEditMediator _editor;
    [SerializeField] private GuildEmblemIconMediator _emblemIcon;

    private DialogGuildsTab _selected;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public UIButton CloseButton
    {
        get { return _closeButton; }
    }

    public DialogGuildsTab CreateTab
    {
        get { return _createTab; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        // The member list's view model exists now (the info page's takes the player's guild itself).
        _members.ViewModel.GuildInfo = ViewModel.GuildInfo;
        Events.Map(_closeButton.onClick, Close);
        foreach (DialogGuildsTab tab in Tabs)
        {
            DialogGuildsTab chosen = tab;
            Events.Map(tab.Button.onClick, () => Select(chosen));
        }
    }

    private IEnumerable<DialogGuildsTab> Tabs
    {
        get { return new[] { _infoTab, _membersTab, _eventsTab, _searchTab, _createTab }; }
    }

    private DialogGuildsViewModel.EContentCases ContentCases
    {
        get { return ViewModel.ContentCases; }
        set
        {
            bool guild = value == DialogGuildsViewModel.EContentCases.Info || value == DialogGuildsViewModel.EContentCases.Full
                         || value == DialogGuildsViewModel.EContentCases.InfoOnly || value == DialogGuildsViewModel.EContentCases.SearchResult;
            bool join = value == DialogGuildsViewModel.EContentCases.Join;
            _infoTab.gameObject.SetActive(guild);
            _membersTab.gameObject.SetActive(guild);
            // Announcements belong to the player's own guild.
            _eventsTab.gameObject.SetActive(guild && ViewModel.IsMyGuild && value != DialogGuildsViewModel.EContentCases.InfoOnly);
            _searchTab.gameObject.SetActive(join);
            _createTab.gameObject.SetActive(join);
            _edit.gameObject.SetActive(value == DialogGuildsViewModel.EContentCases.Edit);
            _emblem.gameObject.SetActive(value == DialogGuildsViewModel.EContentCases.Emblem);
            _selected = null;
            if (guild)
                Select(_infoTab);
            else if (join)
                Select(_searchTab);
            else
                ShowPages(null);
        }
    }

    protected override void PrepareBindings()
    {
        base.PrepareBindings();
        // Laid out before the pages' view models are made, so that theirs find the editor's as parent.
        foreach (Component page in new Component[] { _create, _edit, _emblemIcon })
            page.transform.SetParent(_editor.transform, false);
        _eventInput.transform.SetParent(_events.transform, false);
        Bind(() => ContentCases, vm => vm.ContentCases);
    }

    /// <summary>Shows the tab's page, hides the others, and runs the tab's onChangeHandler when the tab changes.</summary>
    private void Select(DialogGuildsTab tab)
    {
        bool changed = _selected != tab;
        _selected = tab;
        ShowPages(tab);
        if (changed && tab.onChangeHandler != null)
            tab.onChangeHandler();
    }

    private void ShowPages(DialogGuildsTab tab)
    {
        foreach (DialogGuildsTab each in Tabs)
            each.Selected = each == tab;
        _info.gameObject.SetActive(tab == _infoTab);
        _members.gameObject.SetActive(tab == _membersTab);
        _events.gameObject.SetActive(tab == _eventsTab);
        _search.gameObject.SetActive(tab == _searchTab);
        _create.gameObject.SetActive(tab == _createTab);
        _editor.gameObject.SetActive(_create.gameObject.activeSelf || _edit.gameObject.activeSelf);
    }
}
