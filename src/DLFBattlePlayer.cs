/*
 * Plays back the current battle's log as a sequence of command objects, one at a time. Init spawns
 * the player and enemy dragons at their pivots and takes over the battle's log queue.
 * StartPlayCommands subscribes to new log entries and starts playback. Each entry's key selects a
 * command type from mBattleCommands; the command is built and run, and its completion callback
 * clears the current command and moves on to the next entry. Clear, which also runs on disposal,
 * unsubscribes, stops coroutines and drops the dragons and pending entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DLFBattlePlayer : DLFBehaviour
{
    /// <summary>
    /// Non-null while a command is playing; this is what keeps playback to one command at a time.
    /// </summary>
    private DLFBattlePlayerCommands.DLFCommandsBase mCurCommandInstance = null;
    private DLFBattleManagerViewController mBattleView;
    /// <summary>
    /// Maps log entry keys to the command classes that play them; an entry whose key is not listed
    /// here is skipped without playing anything.
    /// </summary>
    private readonly Dictionary<string, Type> mBattleCommands = new Dictionary<string, Type>()
                                        {
                                            {"ACTION", typeof (DLFBattlePlayerCommands.DLFSkillCommand)},
                                            {"CHANGE_DRAGON", typeof (DLFBattlePlayerCommands.DLFChangeDragonCommand)},
                                            {"END_BATTLE", typeof (DLFBattlePlayerCommands.DLFEndBattleCommand)},
                                            {"LOGINFO_INIT_BATTLE", typeof (DLFBattlePlayerCommands.DLFBattleLogMessageInitBattleCommand)},
                                            {"LOGINFO_YOUR_LEAD", typeof (DLFBattlePlayerCommands.DLFBattleLogMessageBeginPlayerTurnCommand)},
                                            {"LOGINFO_ENEMY_LEAD", typeof (DLFBattlePlayerCommands.DLFBattleLogMessageBeginEnemyTurnCommand)},
                                            {"LOGINFO_DRAGON_ATTACK", typeof (DLFBattlePlayerCommands.DLFBattleLogMessageMakeSkillCommand)},
                                            {"LOGINFO_SPELL_ATTACK", typeof (DLFBattlePlayerCommands.DLFBattleLogMessageSkillApplyDamageCommand)},
                                            {"LOGINFO_PLAYER_CHANGE_DRAGON", typeof (DLFBattlePlayerCommands.DLFBattleLogMessagePlayerChangeDragonCommand)},
                                            {"LOGINFO_ENEMY_CHANGE_DRAGON", typeof (DLFBattlePlayerCommands.DLFBattleLogMessageEnemyChangeDragonCommand)},
											{"LOGINFO_PLAYER_CAST_SUPERSKILL", typeof (DLFBattlePlayerCommands.DLFBattleLogMessagePlayerCastSuperSkillCommand)},
											{"LOGINFO_AMULET_HEAL", typeof (DLFBattlePlayerCommands.DLFBattleLogMessageAmuletHealCommand)}
                                        };

    /// <summary>
    /// Pending log entries; Init replaces this with the queue returned by the current battle's
    /// GetBattleLogQueue.
    /// </summary>
    private Queue<Pair<string, AJSValue>> mBattleLog = new Queue<Pair<string, AJSValue>>();
    public int mCommandsCount { get { return mBattleLog.Count; } }

    public Dictionary<string, DLFDragonController> mDragons { get; protected set; }
    private bool mIsPlayCommandStarted { get { return !(mCurCommandInstance == null); } }

    /// <summary>
    /// mBattleView must be set before the dragons are added, because AddDragonToDictionary passes
    /// its MainBattleCamera to each dragon's Init.
    /// </summary>
    public void Init(Transform _playerPivot, Transform _enemyPivot, DLFBattleManagerViewController _BattleView)
    {
        Clear();

        if (mDragons == null)
            mDragons = new Dictionary<string, DLFDragonController>();

        mBattleView = _BattleView;

        AddDragonToDictionary(Locator.Player.Battles.CurrentBattle.mCurPlayerDragon, _playerPivot);
        AddDragonToDictionary(Locator.Player.Battles.CurrentBattle.mCurEnemyDragon, _enemyPivot);

        // The queue is taken only after both dragons exist, so the commands that play from it can
        // find them in mDragons.
        mBattleLog = Locator.Player.Battles.CurrentBattle.GetBattleLogQueue();
    }

    public void StartPlayCommands()
    {
        if (Locator.Updater.CurrentScene == GameScene.MainMenu || Locator.Player == null) return;

        // Removing the handler before adding it keeps a single subscription even if
        // StartPlayCommands is called more than once.
        Locator.Player.Battles.CurrentBattle.OnBattleLogChanged -= AddCommands;
        Locator.Player.Battles.CurrentBattle.OnBattleLogChanged += AddCommands;

        StartPlayNextCommand();
    }

    public void AddDragonToDictionary(string _id, Transform _pivot)
    {
        // The prefab name comes from the battle dragon model's definition; the prefab is fetched
        // through ResourceStorage.
        DLFBattleDragonModel dragon = Locator.GlobalModel.PlayerModel.Battles.CurrentBattle.Dragons[_id];

        string path = dragon.mDragonDef.DragonPrefabName;
        GameObject go = null;
        go = ResourceStorage.Instance.Get<GameObject>(path);

        if (go == null)
			DebugLogs.D.LogError("Common", "DLFBattlePlayer AddDragonToDictionary not loaded prefab name:" + path);

        GameObject dragonPivov = (GameObject)Instantiate(go);

        // Parents the instance under the pivot and resets its local position and rotation, so the
        // dragon sits exactly at the pivot.
        DLFUtils.DLFUtility.SetGOParent(_pivot, dragonPivov.transform, DLFUtils.DLFUtility.EResetTransformFlags.LOCAL_POSITION |
                                                                 DLFUtils.DLFUtility.EResetTransformFlags.LOCAL_ROTATION);

        var dragonController = dragonPivov.GetComponent<DLFDragonController>();
        dragonController.Init(mBattleView.MainBattleCamera);
        // Dictionary.Add throws if this id is already present, so the same battle id cannot be
        // added twice without being removed first.
        mDragons.Add(_id, dragonController);

        // Armor is applied only when the player preference shows armor and the dragon has armor
        // with a non-empty type id.
        if (!PlayerPreferences.ShowArmor || dragon.armor == null || string.IsNullOrEmpty(dragon.armor.type_id))
            return;

        var armor = Locator.GlobalModel.Definitions.Armors.GetArmor(dragon.armor.type_id);

        dragonController.SetArmor(armor.SetUrl);
    }

    public void RemoveDragonFromDictionary(string _id)
    {
        // The indexer throws KeyNotFoundException for an unknown id; the GameObject is destroyed
        // before the entry is dropped.
        UnityEngine.Object.Destroy(mDragons[_id].gameObject);
        mDragons.Remove(_id);
    }

    public void Clear()
    {
        // Every link is checked because Clear runs from Init and from disposal, when there may be
        // no current battle.
        if (Locator.Player != null && Locator.Player.Battles != null && Locator.Player.Battles.CurrentBattle != null)
            Locator.Player.Battles.CurrentBattle.OnBattleLogChanged -= AddCommands;

        StopAllCoroutines();

        if (mDragons != null)
            mDragons.Clear();

        // Dropping the current command lets the next StartPlayNextCommand begin at once, even if a
        // command was still playing.
        mCurCommandInstance = null;
        mBattleLog.Clear();
    }

    #region Private Methods

    /// <summary>
    /// Handler for OnBattleLogChanged: the entry is queued, and it plays right away only if no
    /// command is running; otherwise it waits for OnPlayCommandComplete.
    /// </summary>
    public void AddCommands(Pair<string, AJSValue> _newCommand)
    {
        mBattleLog.Enqueue(_newCommand);
        StartPlayNextCommand();
    }

    private void StartPlayNextCommand()
    {
        // Playback runs only in the Battle scene; outside it, entries stay queued.
        if (Locator.Updater.CurrentScene != GameScene.Battle || Locator.Player == null) return;

        if (!mIsPlayCommandStarted && mBattleLog.Count > 0)
            PlayCommand();
    }

    private void OnPlayCommandComplete()
    {
        // This must be cleared before StartPlayNextCommand, or mIsPlayCommandStarted would stay
        // true and the queue would stall.
        mCurCommandInstance = null;

        // Unity's overloaded equality reports a destroyed object as null, so a destroyed player
        // stops pulling further entries.
        if (gameObject != null)
            StartPlayNextCommand();
    }

    private void PlayCommand()
    {
        if (mBattleLog == null || mBattleLog.Count == 0)
            return;

        // For example, an "ACTION" entry builds a DLFSkillCommand. A null entry or an unknown key
        // goes straight to OnPlayCommandComplete, which dequeues the next entry, so a run of
        // unknown entries is drained in one call chain.
        var log = mBattleLog.Dequeue();
        if (log != null && mBattleCommands.ContainsKey(log.Key))
            CreateCommandObject(mBattleCommands[log.Key], log.Data);
        else
            OnPlayCommandComplete();
    }

    private void CreateCommandObject(Type _sourceType, AJSValue _commandData)
    {
        DLFBattlePlayerCommands.DLFCommandsBase instance = null;

        // With no data, the command comes from its parameterless constructor; otherwise the model
        // parser builds and fills it. A parse failure is logged with the data and rethrown, and
        // mCurCommandInstance is left unchanged.
        if (_commandData == null)
        {
            instance = Activator.CreateInstance(_sourceType) as DLFBattlePlayerCommands.DLFCommandsBase;
        }
        else
		{
			try
			{
				instance =  (DLFBattlePlayerCommands.DLFCommandsBase)Use<Parsing.IModelParser>().Parse(_sourceType, _commandData);
			}
			catch
			{
				DebugLogs.D.LogError("Common", "Exception in DLFBattlePlayer.CreateCommandObject on _commandData = " + _commandData);
				throw;
			}
        }

        // This is set before PlayCommand runs, so a command that completes synchronously has its
        // callback clear the field afterwards rather than be overwritten by it.
        mCurCommandInstance = instance;
        instance.PlayCommand(this, mBattleView, OnPlayCommandComplete, Container);
    }

    private string GetDragonNameByBattleId(string _dragon_Id)
    {
        // Reads the display name from the current battle's dragon models; the dictionary indexer
        // throws for an unknown id.
        return Locator.GlobalModel.PlayerModel.Battles.CurrentBattle.Dragons[_dragon_Id].Dragonname;
    }

    #endregion
    protected override void DisposeBehaviour()
    {
        // Clear runs before base disposal so the battle-log handler is removed while the battle is
        // still reachable.
        Clear();
        base.DisposeBehaviour();
    }
}
