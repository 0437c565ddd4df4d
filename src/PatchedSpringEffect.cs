/*
 * Each LateUpdate, copies strength onto this object's SpringPanel if one is attached.
 */
using UnityEngine;

public class PatchedSpringEffect : MonoBehaviour {
    public float strength = 20f;

    private void LateUpdate()
    {
        SpringPanel springPanel = GetComponent<SpringPanel>();
        if (springPanel != null)
            springPanel.strength = strength;
    }
}
