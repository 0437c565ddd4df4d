// Dragon book list page: up to a page of dragon cells (name button each); a click reports the dragon id.
using System;
using System.Collections.Generic;
using UnityEngine;

public class DragonListPageContent : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private List<UIButton> mCells = new List<UIButton>();
    [SerializeField] private List<UILabel> mNames = new List<UILabel>();

    /// <summary>
    /// Limit on the cells shown, set by Init; it is 0 before Init, so SetView then shows no cells.
    /// </summary>
    private int mElementsOnPage;

    public event Action<string> OnDragonClick;
    public event Action<DragonListPageContent> OnDestroyElement;

    public bool IsLeftPage { get; private set; }

    public override ViewType ViewType { get { return ViewType.ChildComponent; } }

    public void Init(int elementsOnPage)
    {
        mElementsOnPage = elementsOnPage;
        if (GetComponent<PageContent>() == null)
            gameObject.AddComponent<PageContent>();
    }

    public void SetView(List<string> dragonsID, bool isLeftPage)
    {
        IsLeftPage = isLeftPage;
        for (int i = 0; i < mCells.Count; i++)
        {
            // A cell shows only when both a dragon and the page limit allow it; e.g. 8 cells, a
            // limit of 6 and 4 ids show cells 0 to 3.
            bool shown = i < dragonsID.Count && i < mElementsOnPage;
            mCells[i].gameObject.SetActive(shown);
            // Old delegates are cleared on every cell, shown or not, so a reused page never
            // reports an earlier dragon.
            mCells[i].onClick.Clear();
            if (!shown)
                continue;
            // Copied to a local so that each click lambda keeps its own id.
            string id = dragonsID[i];
            // mNames needs an entry for every shown cell index.
            mNames[i].text = Locator.Def.GetDragonDefinition(id).Name;
            mCells[i].onClick.Add(new EventDelegate(() =>
            {
                if (OnDragonClick != null)
                    OnDragonClick(id);
            }));
        }
    }

    protected override void OnDispose()
    {
        base.OnDispose();
        // Tells the owner this page is gone, after the base has been disposed.
        if (OnDestroyElement != null)
            OnDestroyElement(this);
    }
}
