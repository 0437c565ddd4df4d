/*
 * Conditions a step can wait for: a view created or closed, a custom check, or the next frame.
 */
using UnityEngine;

public enum StepCondition {
    ViewCreated,
    ViewClosed,
    Custom,
    NextFrame
}
