/*
 * Offsets rect b by a's position, keeping b's own width and height.
 */
using UnityEngine;

public class CustomLoggerUtils
{
    public static Rect SumRect(Rect a, Rect b)
    {
        return new Rect
        {
            x = a.x + b.x,
            y = a.y + b.y,
            width = b.width,
            height = b.height,
        };
    }

}
