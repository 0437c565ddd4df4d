// Arena resource loader: the prefabs the league views and a battle need, loaded
// through ResourceStorage before they are shown and unloaded when the battle is over.
using System;
using System.Collections.Generic;
using UnityEngine;

public class DLFBattleResourcesLoader : IServiceBase
{
    private static readonly string[] LeagueResources = { "DLFBattleManagerView", "DLFLeagueManager" };
    private const string PreviewResource = "ObjectPreviewSettings";

    private DialogLoadingMediator mLoadingScreen;
    private Queue<string> mLeagueList = new Queue<string>();
    private Queue<string> mBattleList = new Queue<string>();

    public bool IsDisposed { get; private set; }

    public void SetContainer(IServiceContainer container)
    {
    }

    public void OnContainerSet()
    {
    }

    public void Init(DialogLoadingMediator loadingScreen)
    {
        mLoadingScreen = loadingScreen;
        IsDisposed = false;
    }

    public void Uninit()
    {
        mLoadingScreen = null;
        mLeagueList.Clear();
        mBattleList.Clear();
        IsDisposed = true;
    }

    /// <summary>The league views' prefabs, loaded at once into ResourceStorage.</summary>
    public void CreateLeagueLoadingList()
    {
        mLeagueList = new Queue<string>(LeagueResources);
        foreach (string name in mLeagueList)
            ResourceStorage.Instance.GetUnsafe<GameObject>(name, delegate { });
    }

    /// <summary>The dragon preview and the battle dragons' models (each once).</summary>
    public void CreateBattleLoadingList()
    {
        mBattleList = new Queue<string>();
        mBattleList.Enqueue(PreviewResource);
        DLFBattleModel battle = Locator.Player.Battles.CurrentBattle;
        if (battle == null)
            return;
        foreach (DLFBattleDragonModel dragon in battle.Dragons.Values)
            if (dragon.mDragonDef != null && !string.IsNullOrEmpty(dragon.mDragonDef.DragonPrefabName) && !mBattleList.Contains(dragon.mDragonDef.DragonPrefabName))
                mBattleList.Enqueue(dragon.mDragonDef.DragonPrefabName);
    }

    /// <summary>Loads the battle list; a name that cannot be loaded is logged. Calls back when all are done.</summary>
    public void LoadResources(Action onDone)
    {
        foreach (string name in mBattleList)
        {
            string loading = name;
            ResourceStorage.Instance.GetUnsafe<GameObject>(name, delegate(GameObject prefab)
            {
                if (prefab == null)
                    DebugLogs.D.LogError("Resources", "DLFBattleResourcesLoader can't load " + loading);
            });
        }
        if (onDone != null)
            onDone();
    }

    public Queue<string> GetBattleLoadingList()
    {
        return mBattleList;
    }

    public void UnloadBattleResources(Queue<string> list)
    {
        foreach (string name in list)
            ResourceStorage.Instance.Unload(name);
        list.Clear();
    }
}
