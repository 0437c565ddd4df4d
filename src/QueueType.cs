/*
 * Queueing modes: Default, Stackable and WaitsForUpdate.
 */
using UnityEngine;

public enum QueueType {
    Default,
    Stackable,
    WaitsForUpdate
}
