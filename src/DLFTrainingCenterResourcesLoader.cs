// Training center loader: the arena, the chosen dragon's model and the practice dummy, loaded through
// ResourceStorage, each announced by its event; a skill's effects come from ResourceStorage when played.
using System;
using System.Collections.Generic;
using UnityEngine;

public class DLFTrainingCenterResourcesLoader
{
    private const string ArenaResource = "DLFTrainingArena";
    private const string DummyDragonResource = "DLFTrainingDummyDragon";

    private readonly List<string> mLoaded = new List<string>();

    public event Action<GameObject> ArenaObjectLoaded;
    public event Action<GameObject> DragonObjectLoaded;
    public event Action<GameObject> DummyDragonLoaded;
    public event Action SkillFXLoaded;

    public void Init()
    {
        mLoaded.Clear();
    }

    public void StartArenaLoading()
    {
        GameObject arena = Load(ArenaResource);
        if (ArenaObjectLoaded != null)
            ArenaObjectLoaded(arena);
    }

    public void StartDragonLoading(DragonObjectModel dragon)
    {
        GameObject model = Load(dragon.Definition.DragonPrefabName);
        if (DragonObjectLoaded != null)
            DragonObjectLoaded(model);
    }

    public void StartDummyDragonLoading()
    {
        GameObject dummy = Load(DummyDragonResource);
        if (DummyDragonLoaded != null)
            DummyDragonLoaded(dummy);
    }

    /// <summary>The skill's effects are at hand in ResourceStorage, so the skill counts as loaded at once.</summary>
    public void StartSkillFXLoading(DLFSkillDefiition skill)
    {
        if (SkillFXLoaded != null)
            SkillFXLoaded();
    }

    public void UnloadAssets()
    {
        foreach (string name in mLoaded)
            ResourceStorage.Instance.Unload(name);
        mLoaded.Clear();
    }

    private GameObject Load(string name)
    {
        GameObject prefab = null;
        ResourceStorage.Instance.GetUnsafe<GameObject>(name, delegate(GameObject loaded) { prefab = loaded; });
        if (prefab == null)
            DebugLogs.D.LogError("Resources", "DLFTrainingCenterResourcesLoader can't load " + name);
        else if (!mLoaded.Contains(name))
            mLoaded.Add(name);
        return prefab;
    }
}
