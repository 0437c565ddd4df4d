// Friends dialog tab group: the FriendsTabButtons under it; the content of the
// enabled tab whose toggle is on is shown and resumed, the other contents are hidden and suspended.
using Garsatia.Gui;

public class FriendsTabGroup : View<FriendsTabGroupViewModel>
{
	private FriendsTabButton[] mTabs = new FriendsTabButton[0];

	public override ViewType ViewType
	{
		get { return ViewType.ChildComponent; }
	}

	public void Init()
	{
		mTabs = GetComponentsInChildren<FriendsTabButton>(true);
		foreach (var tab in mTabs)
			EventDelegate.Add(tab.GetComponent<UIToggle>().onChange, ShowActiveTab);
		ShowActiveTab();
	}

	private void ShowActiveTab()
	{
		foreach (var tab in mTabs)
		{
			var content = tab.Content;
			if (content == null)
				continue;
			bool active = tab.IsEnabled && tab.GetComponent<UIToggle>().value;
			if (content.Visible == active)
				continue;
			content.Visible = active;
			if (active)
				content.Resume();
			else
				content.Suspend();
		}
	}

	protected override void OnDispose()
	{
		base.OnDispose();
		foreach (var tab in mTabs)
		{
			if (tab != null)
				EventDelegate.Remove(tab.GetComponent<UIToggle>().onChange, ShowActiveTab);
		}
		mTabs = new FriendsTabButton[0];
	}
}
