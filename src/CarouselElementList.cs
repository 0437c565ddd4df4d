// Element icon row: one NGUI sprite shown per element bit of a mask, the rest hidden.
using System.Collections.Generic;
using UnityEngine;

public class CarouselElementList : MonoBehaviour
{
    [SerializeField] private List<UISprite> mIcons = new List<UISprite>();

    public void SetElements(int elements, ElementIconType iconType)
    {
        int slot = 0;
        for (int bit = 0; bit < 32 && slot < mIcons.Count; bit++)
        {
            if ((elements & (1 << bit)) == 0)
                continue;
            mIcons[slot].spriteName = "element_" + bit + "_" + iconType.ToString().ToLowerInvariant();
            mIcons[slot].gameObject.SetActive(true);
            slot++;
        }
        for (; slot < mIcons.Count; slot++)
            mIcons[slot].gameObject.SetActive(false);
    }
}
