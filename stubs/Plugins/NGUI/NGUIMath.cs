// Stand-in for NGUI: NGUIMath, the bounds of the widgets under a transform.
using UnityEngine;

public static class NGUIMath
{
    /// <summary>Bounds of the active widgets under the transform, in its local space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        return CalculateRelativeWidgetBounds(trans, false);
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive)
    {
        return Calculate(trans, considerInactive, trans);
    }

    /// <summary>Bounds of the active widgets under the transform, in world space.</summary>
    public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
    {
        return Calculate(trans, false, null);
    }

    private static Bounds Calculate(Transform trans, bool considerInactive, Transform space)
    {
        bool any = false;
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        if (trans == null) return b;
        Matrix4x4 toSpace = space != null ? space.worldToLocalMatrix : Matrix4x4.identity;
        foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>(considerInactive))
        {
            if (!considerInactive && !w.enabled) continue;
            foreach (Vector3 corner in w.worldCorners)
            {
                Vector3 p = toSpace.MultiplyPoint3x4(corner);
                if (any) b.Encapsulate(p);
                else b = new Bounds(p, Vector3.zero);
                any = true;
            }
        }
        return b;
    }
}
