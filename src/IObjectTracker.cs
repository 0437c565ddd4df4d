/*
 * Raises OnObjectsOver with a set of Unity components.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IObjectTracker : IServiceBase {
    event Action<IEnumerable<Component>> OnObjectsOver;
}
