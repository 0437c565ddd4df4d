// ScreenMagicLabMediator: the magic lab's map-object screen; its dragon selection lists the player's
// hatched dragons sharing an element with the one asked.
using System.Linq;
using UnityEngine;
using Garsatia.Gui;

[PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(ScreenMagicLabMediator), "ScreenMagicLab")]
public class ScreenMagicLabMediator : ScreenMapObjectMediator
{
    [SerializeField] private UIGrid mDragonsGrid;
    [SerializeField] private UILabel mDragonSample;

    public void ShowDragonSelection(int elements)
    {
        NGUITools.SetActive(mDragonSample.gameObject, false);
        foreach (DragonObjectModel dragon in DataCenter.ModelsPool.Dragons
            .Where(d => !d.IsEgg && (d.Definition.ElementTypes & elements) != 0).OrderBy(d => d.ItemId))
        {
            GameObject item = NGUITools.AddChild(mDragonsGrid.gameObject, mDragonSample.gameObject);
            NGUITools.SetActive(item, true);
            item.GetComponent<UILabel>().text = dragon.Name;
        }
        mDragonsGrid.Reposition();
    }
}
