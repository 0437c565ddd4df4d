// Tab group: its tabs in a row, one selected at a time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TabGroupMediator : MonoBehaviour
{
	[SerializeField]
	private UIGrid mGrid;

	private readonly List<TabMediator> _tabs = new List<TabMediator>();

	public TabMediator AddTab(TabMediator tab)
	{
		_tabs.Add(tab);
		tab.OnTabSelected += OnTabSelected;
		return tab;
	}

	/// <summary>The tab of that id; null when there is none.</summary>
	public TabMediator GetTab(string tabId)
	{
		return _tabs.FirstOrDefault(t => t.TabId == tabId);
	}

	public void Clear()
	{
		foreach (TabMediator tab in _tabs)
			NGUITools.Destroy(tab.gameObject);
		_tabs.Clear();
	}

	public void Resize()
	{
		mGrid.Reposition();
	}

	private void OnTabSelected(TabMediator selected)
	{
		foreach (TabMediator tab in _tabs)
			if (tab != selected)
				tab.SetSelected(false);
	}
}
