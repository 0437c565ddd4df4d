/*
 * Map rectangle that also records an obstacle type and item id.
 */
using UnityEngine;

public class ObstacleRect : MapRect
{
    public ObstacleRect()
        : base()
    { }

    public ObstacleRect(MapRect rect)
        : base(rect)
    { }

    public int Type { get; set; }
    public int ItemId { get; set; }
}
