// Dialog tab row: tabs made from its sample, by id; the chosen one and a deactivated one take no clicks.
using System.Collections.Generic;
using UnityEngine;

public class DialogTabGroup : MonoBehaviour
{
    [SerializeField] private UIGrid mGrid;
    [SerializeField] private DialogTab mTabSample;

    private readonly Dictionary<string, DialogTab> mTabs = new Dictionary<string, DialogTab>();
    private readonly HashSet<string> mInactive = new HashSet<string>();

    public DialogTab CreateTab()
    {
        // The copy is placed under the grid and switched on, because Init turns the sample itself
        // off; it has no id or click handler until AddTab.
        GameObject go = NGUITools.AddChild(mGrid.gameObject, mTabSample.gameObject);
        NGUITools.SetActive(go, true);
        return go.GetComponent<DialogTab>();
    }

    public void AddTab(DialogTab tab, string id)
    {
        tab.name = id;
        // Registering an id twice keeps only the later tab for lookups.
        mTabs[id] = tab;
        EventDelegate.Add(tab.Button.onClick, () => OnTabClick(id));
    }

    public void Init()
    {
        // Hides the sample so that only its copies stay in the grid, then lays the copies out.
        NGUITools.SetActive(mTabSample.gameObject, false);
        mGrid.Reposition();
    }

    public void SelectTab(string id)
    {
        // Every tab except the chosen one becomes clickable unless DeactivateTab marked it; e.g.
        // with tabs a, b and c, b deactivated and a chosen, only c is enabled.
        foreach (KeyValuePair<string, DialogTab> tab in mTabs)
            tab.Value.Button.isEnabled = tab.Key != id && !mInactive.Contains(tab.Key);
    }

    public void DeactivateTab(string id)
    {
        mInactive.Add(id);
        mTabs[id].Button.isEnabled = false;
    }

    private void OnTabClick(string id)
    {
        // The row is updated before the tab's handler runs, and the handler may be null.
        SelectTab(id);
        if (mTabs[id].onChangeHandler != null)
            mTabs[id].onChangeHandler();
    }
}
