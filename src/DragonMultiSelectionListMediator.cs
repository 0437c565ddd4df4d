// DragonMultiSelectionListMediator: a dragon list where each click adds or removes a dragon from the selection, up to MaximumItemToSelect dragons.
using System;
using System.Collections.Generic;

public class DragonMultiSelectionListMediator : DragonSelectionListMediator
{
    public int MaximumItemToSelect { get; set; }

    /// <summary>
    /// Shows the dragons of the element mask (0 = all), only the available ones when asked, sorted
    /// by sort, with the ids of selectedIds selected.
    /// </summary>
    public void InitMultiSelectList(int elementsMask, bool onlyAvailable, IDragonElementData[] dragons, ICollection<int> selectedIds, Func<IDragonElementData, IDragonElementData, int> sort)
    {
        InitList(elementsMask, onlyAvailable, dragons, selectedIds, sort);
    }

    protected override bool CanSelect(IDragonElementData data)
    {
        return base.CanSelect(data) && SelectedCount < MaximumItemToSelect;
    }

    protected override void ToggleSelection(IDragonElementData data)
    {
        data.Selected = !data.Selected;
    }
}
