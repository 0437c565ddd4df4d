// DragonSelectionListMediator: a scrolling list of dragons, one DragonSelectionListElementMediator a dragon, sorted as asked; a click on an available dragon selects it alone and is reported through OnElementSelectChanged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DragonSelectionListMediator : GuiMediatorBase
{
    [SerializeField] private UIPanel mPanel;
    [SerializeField] private UIGrid mGrid;
    [SerializeField] private DragonSelectionListElementMediator mElementSample;

    private readonly List<DragonSelectionListElementMediator> mElements = new List<DragonSelectionListElementMediator>();
    private bool mRankVisible;

    public event Action<DragonSelectionListMediator> OnElementSelectChanged;

    /// <summary>The dialog that holds the list.</summary>
    public GuiMediatorBase Parent { get; set; }

    /// <summary>The element clicked last.</summary>
    public IDragonElementData SelectedElement { get; private set; }

    public override ViewType ViewType
    {
        get { return ViewType.ChildComponent; }
    }

    public void SetIsRankLabelVisible(bool visible)
    {
        mRankVisible = visible;
    }

    /// <summary>The list's visible area: its panel's clip size.</summary>
    public void SetSize(int width, int height)
    {
        Vector4 clip = mPanel.baseClipRegion;
        mPanel.baseClipRegion = new Vector4(clip.x, clip.y, width, height);
    }

    /// <summary>
    /// Rebuilds the rows: the dragons of the element mask (0 = all), only the available ones when
    /// asked, in the order of sort; the ids given are marked selected.
    /// </summary>
    protected void InitList(int elementsMask, bool onlyAvailable, IEnumerable<IDragonElementData> dragons, ICollection<int> selectedIds, Func<IDragonElementData, IDragonElementData, int> sort)
    {
        Clear();
        List<IDragonElementData> shown = dragons
            .Where(d => (elementsMask == 0 || (d.Elements & elementsMask) != 0) && (!onlyAvailable || d.Availability == DragonAvailability.Available))
            .ToList();
        if (sort != null)
            shown.Sort((a, b) => sort(a, b));
        NGUITools.SetActive(mElementSample.gameObject, false);
        foreach (IDragonElementData data in shown)
        {
            data.Selected = selectedIds != null && selectedIds.Contains(data.Id);
            GameObject row = NGUITools.AddChild(mGrid.gameObject, mElementSample.gameObject);
            NGUITools.SetActive(row, true);
            DragonSelectionListElementMediator element = row.GetComponent<DragonSelectionListElementMediator>();
            element.SetData(data, mRankVisible);
            element.OnClick += OnElementClick;
            mElements.Add(element);
        }
        mGrid.Reposition();
    }

    /// <summary>Whether a click may select the dragon; an unavailable one is never picked.</summary>
    protected virtual bool CanSelect(IDragonElementData data)
    {
        return data.Availability == DragonAvailability.Available;
    }

    /// <summary>A single choice: the clicked dragon becomes the only selected one.</summary>
    protected virtual void ToggleSelection(IDragonElementData data)
    {
        foreach (DragonSelectionListElementMediator element in mElements)
            element.Data.Selected = element.Data == data;
    }

    public void DeselectDragon(int id)
    {
        foreach (DragonSelectionListElementMediator element in mElements)
        {
            if (element.Data.Id != id)
                continue;
            element.Data.Selected = false;
            element.Refresh();
        }
    }

    protected int SelectedCount
    {
        get { return mElements.Count(e => e.Data.Selected); }
    }

    private void OnElementClick(DragonSelectionListElementMediator element)
    {
        IDragonElementData data = element.Data;
        if (!data.Selected && !CanSelect(data))
            return;
        ToggleSelection(data);
        foreach (DragonSelectionListElementMediator e in mElements)
            e.Refresh();
        SelectedElement = data;
        if (OnElementSelectChanged != null)
            OnElementSelectChanged(this);
    }

    private void Clear()
    {
        foreach (DragonSelectionListElementMediator element in mElements)
            NGUITools.Destroy(element.gameObject);
        mElements.Clear();
        SelectedElement = null;
    }

    protected override void OnDispose()
    {
        Clear();
        OnElementSelectChanged = null;
        base.OnDispose();
    }
}
