using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NGUI layout of a list of elements (its children unless given another order): one after another
/// along the row or column, each in a cell of fixedCellSize, or of its own widget size plus spacing
/// where a fixedCellSize axis is 0.
/// </summary>
public class Layout : MonoBehaviour
{
    public bool vertical;
    public Vector2 fixedCellSize;
    public Vector2 spacing;

    private readonly List<Transform> mElements = new List<Transform>();

    public void Init(List<Transform> elements)
    {
        mElements.Clear();
        mElements.AddRange(elements);
    }

    /// <summary>Takes the children, in child order, as the elements.</summary>
    public void ResetElements()
    {
        mElements.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            mElements.Add(transform.GetChild(i));
        }
    }

    public void AddFirst(Transform element)
    {
        mElements.Remove(element);
        mElements.Insert(0, element);
    }

    public void AddLast(Transform element)
    {
        mElements.Remove(element);
        mElements.Add(element);
    }

    /// <summary>The element's place in the order (the children's order until one is given); -1 when absent.</summary>
    public int IndexOf(Transform element)
    {
        if (mElements.Count == 0)
        {
            ResetElements();
        }
        return mElements.IndexOf(element);
    }

    public void Insert(int index, Transform element)
    {
        mElements.Remove(element);
        mElements.Insert(index, element);
    }

    public void Remove(Transform element)
    {
        mElements.Remove(element);
    }

    /// <summary>
    /// Places the elements from (0, 0) rightwards (downwards when vertical), starting a new line
    /// after maxPerLine elements when it is above 0; inactive ones are left out unless asked for.
    /// </summary>
    public void Reposition(bool skipInactive = true, int maxPerLine = 0)
    {
        if (mElements.Count == 0)
        {
            ResetElements();
        }
        float along = 0f;
        float across = 0f;
        float lineSize = 0f;
        int inLine = 0;
        foreach (Transform element in mElements)
        {
            if (element == null || (skipInactive && !element.gameObject.activeSelf))
            {
                continue;
            }
            if (maxPerLine > 0 && inLine == maxPerLine)
            {
                across += lineSize;
                along = 0f;
                lineSize = 0f;
                inLine = 0;
            }
            Vector3 size = NGUIMath.CalculateRelativeWidgetBounds(element).size;
            float width = fixedCellSize.x > 0f ? fixedCellSize.x : size.x + spacing.x;
            float height = fixedCellSize.y > 0f ? fixedCellSize.y : size.y + spacing.y;
            element.localPosition = vertical
                ? new Vector3(across, -along, element.localPosition.z)
                : new Vector3(along, -across, element.localPosition.z);
            along += vertical ? height : width;
            lineSize = Mathf.Max(lineSize, vertical ? width : height);
            inLine++;
        }
    }
}
