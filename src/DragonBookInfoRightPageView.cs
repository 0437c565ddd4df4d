// Dragon book info page (right): one line per token of the dragon (its bonus, or the map items counted towards it).
using Assets.Scripts.GameData.ViewModels;
using System.Collections.Generic;
using UnityEngine;

public class DragonBookInfoRightPageView : GuiMediatorBaseViewModel<DialogDragonTokenInfoViewModel>
{
    [SerializeField] private List<UILabel> mLines = new List<UILabel>();

    public override ViewType ViewType { get { return ViewType.ChildComponent; } }

    public void Init(string dragonTypeId)
    {
        ViewModel.Init(dragonTypeId);
        var items = ViewModel.GetItems();
        items.AddRange(ViewModel.GetItems(true));
        for (int i = 0; i < mLines.Count; i++)
        {
            mLines[i].gameObject.SetActive(i < items.Count);
            if (i >= items.Count)
                continue;
            var item = items[i];
            mLines[i].text = item.State == TokenInfoElementState.MapItemToken
                ? item.CurrentCount + "/" + item.MaxCount
                : item.BonusDescription;
        }
        if (GetComponent<PageContent>() == null)
            gameObject.AddComponent<PageContent>();
    }
}
