// Stand-in for NGUI: SpringPanel, eases a scroll panel to a target position over the frames, then turns itself off.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    /// <summary>How fast the panel closes on the target: the share of the distance left falls as exp(-strength * t).</summary>
    public float strength = 10f;

    private void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * Time.deltaTime));
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.MoveRelative(after - before);
        transform.localPosition = after;
    }
}
