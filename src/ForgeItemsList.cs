// Armory item list: one button per forge item in its grid, made from its sample; a click reports the item.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ForgeItemsList : MonoBehaviour
{
    public UIGrid mGrid;
    [SerializeField] private UIButton mItemSample;

    public void Show(IEnumerable<ForgeItem> items, Action<ForgeItem> onClick)
    {
        NGUITools.SetActive(mItemSample.gameObject, false);
        foreach (ForgeItem item in items)
        {
            ForgeItem each = item;
            GameObject go = NGUITools.AddChild(mGrid.gameObject, mItemSample.gameObject);
            go.name = each.Definition.Name;
            NGUITools.SetActive(go, true);
            UILabel label = go.GetComponentInChildren<UILabel>();
            if (label != null)
                label.text = each.Definition.Name;
            EventDelegate.Add(go.GetComponent<UIButton>().onClick, () => onClick(each));
        }
        mGrid.Reposition();
    }
}
