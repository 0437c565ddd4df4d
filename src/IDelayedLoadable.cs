/*
 * Objects that load later expose a Loaded flag that callers can read and set.
 */
using UnityEngine;

public interface IDelayedLoadable
{
    bool Loaded { get; set; }
}
