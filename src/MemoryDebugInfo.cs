/*
 * Declares a memory debug info service and a memory profiler with snapshot and log calls.
 */
using UnityEngine;

public interface IMemoryDebugInfo : IServiceBase {
    void Init();
}

internal interface IMemoryProfiler : IServiceBase{
    void TakeSnapshot();
    void CloseLog();
    void FullSnap();
}
