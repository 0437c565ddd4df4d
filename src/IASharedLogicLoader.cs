// Shared-logic loader contract: loads the shared logic and hands out its
// context and environment.
using System;
using CoreShared;

public interface IASharedLogicLoader
{
    event Action<ASharedLogicLoader> LogicLoaded;
    bool IsLoaded { get; }
    void Load();
    ISharedContext GetContext();
    ISharedEnvironment GetEnvironment();
}
