// Stand-in for NGUI: UIGrid, lays its active children out in cells, in child order.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    /// <summary>Cells per row (or per column when vertical); 0 puts every child on one line.</summary>
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>Set to lay the children out again on the next frame.</summary>
    public bool repositionNow;

    /// <summary>Places the active children: the first at (0, 0), the next ones to the right and downwards.</summary>
    public void Reposition()
    {
        Transform t = transform;
        int index = 0;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            int line = maxPerLine > 0 ? index / maxPerLine : 0;
            int cell = maxPerLine > 0 ? index % maxPerLine : index;
            int x = arrangement == Arrangement.Horizontal ? cell : line;
            int y = arrangement == Arrangement.Horizontal ? line : cell;
            child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, child.localPosition.z);
            ++index;
        }
    }

    private void Start()
    {
        Reposition();
    }

    private void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }
}
