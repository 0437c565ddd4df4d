/*
 * Runs one battle on the client, from start to teardown. StartInitBattle, or a confirmed
 * OnStartBattleConfirm, sends the start-battle command and shows the loading dialog. It then loads
 * the battle resources and, if the player model has no current battle yet, waits for a BATTLE
 * change. Next it builds the battle player and plays the intro camera and countdown, then hands
 * playback to DLFBattlePlayer. During play it turns HUD skill clicks into shared-logic commands
 * and runs a turn timer that writes to the battle log and ends the turn on timeout. Closing a
 * winner, loser or tournament result view runs BattleFinished, and disposal runs the same
 * DestroyBattle teardown.
 */
using Holoville.HOTween;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using System.Text;
using Guilds.Models;
using DLFUtils;
using Assets.Scripts.Common.Services;
using Common.Models;

#region warning CS0168
#pragma warning disable 168
#endregion

public class DLFBattleManagerViewController : DLFBehaviour
{
	#region Haxe dragon model
	/// <summary>
	/// Plain data shape of a battle dragon with one public field per key; selected_skill_ids is
	/// keyed by the skill id as a string.
	/// </summary>
	public class BattleDragonHaxe
	{
		public string id;
		public string dragon_definition_id;
		public string name;
		public int level;
		public int max_hp;
		public int cur_hp;
		public int rang;
		public int killed_dragons;
		public Dictionary<string, DLFBattleDragonModel.SelectedBattleSkill> selected_skill_ids; // skill_id -> SkillData
		public DLFBattleDragonModel.DLFBattleArmor armor;

		// it contains additional fields which isn't needed
	}
	#endregion

	#region Public fields
	

	/// <summary>
	/// Parent for enemy dragon objects; it is handed to the battle player, and its children are
	/// destroyed on teardown.
	/// </summary>
	[SerializeField]
	private GameObject mEnemyPivot;

	/// <summary>
	/// Parent for player dragon objects; it is handed to the battle player, and its children are
	/// destroyed on teardown.
	/// </summary>
	[SerializeField] 
	private GameObject mPlayerPivot;

	// Camera
	[SerializeField]
	private Camera mMainBattleCamera;

	// Arena prefab
	[SerializeField]
	private GameObject mArenaInstance;

	/// <summary>
	/// Exposed read-only through PlayerTurnCameraAnimation.
	/// </summary>
	[SerializeField]
	private AnimationClip mPlayerTurnCameraAnimation;

	[SerializeField]
	private AnimationClip mEnemyTurnCameraAnimation;

	/// <summary>
	/// Seconds cut from the end of the intro camera clip before the countdown screen appears; with
	/// a 12 s clip and the default 9, the countdown shows after 3 s.
	/// </summary>
	[SerializeField]
	private int mCountDownTimeBeforeRunTime = 9;

	/// <summary>
	/// Seconds the countdown screen is shown before the HUD appears and command playback starts.
	/// </summary>
	[SerializeField]
	private int mCountDownTime = 10;

	// Need for dialog view
	public DLFScreenBattleHUDMediator mDLFScreenBattleHUDMediator;

	/// <summary>
	/// Cooldown between tournament top refreshes in milliseconds; it is integer-divided by 1000, so
	/// the default gives 900 seconds.
	/// </summary>
	[SerializeField]
	private int mTournamentTopRefreshDelayMS = 900000;
	#endregion

	#region Private fields
	/// <summary>
	/// Filled from IStartBattleProxy in StartInitBattle and compared against the tournament type
	/// strings for analytics and the Forced flag.
	/// </summary>
	private string mBattleType = string.Empty;
	private DLFBattlePlayer mBattlePlayer;

	/// <summary>
	/// Loading dialog created in LoadBattleScene; its FINAL_ANIMATION state calls StartPlayInBattle
	/// when done.
	/// </summary>
	private DLFScreenBattleLoadingMediator mloadingMediator;

	private List<DLFBattleDragonModel> playerTeam;
	private List<DLFBattleDragonModel> enemyTeam;

	/// <summary>
	/// True while the dragon selection dialog opened by ChangeDragon is up; OnCloseDialog clears
	/// it, and the timeout handler reads it to choose between skipping the turn and a random
	/// change.
	/// </summary>
	private bool mChangeDragonDialogOpened;
	/// <summary>
	/// // preloaded dragon preview prefab, it need full time battle exists
	/// </summary>
	private GameObject mDragonPreview;
	/// <summary>
	/// Cleared for the cooldown window by RefreshTournamentTopCoroutine.
	/// </summary>
	private bool mCanRefreshTournamentTop = true;
	private DLFBattleResourcesLoader mResourceLoader;

	#endregion

	#region Public properties

	public AnimationClip PlayerTurnCameraAnimation
	{
		get
		{
			return mPlayerTurnCameraAnimation;
		}
	}

	public AnimationClip EnemyTurnCameraAnimation
	{
		get
		{
			return mEnemyTurnCameraAnimation;
		}
	}

	public bool CanRefreshTournamentTop
	{
		get
		{
			return mCanRefreshTournamentTop;
		}
	}


	public DLFBattlePlayer BattlePlayer
	{
		get
		{
			return mBattlePlayer;
		}
	}

	public Camera MainBattleCamera
	{
		get
		{
			return mMainBattleCamera;
		}
	}

	/// <summary>
	/// True only for forced tournament battles; passed to the countdown view model.
	/// </summary>
	private bool Forced
	{
		get
		{
			return this.mBattleType == "tournament_battle_forced";
		}
	}

	private bool mIsPlayerTurn = false;
	private bool mMarketOpened = false;

	/// <summary>
	/// 0 - no battles, 1 - player first battle ... and so on
	/// Use ONLY for analytics.
	/// </summary>
	public static int TournamentBattlesOnSession = 0;


	#endregion

	#region Mono	
	/// <summary>
	/// Subscribes through GuiManager.I so any closing winner, loser or tournament result view ends
	/// the battle; DisposeBehaviour removes these handlers.
	/// </summary>
	protected override void Awake()
	{
		GuiManager.I.Screen.OnCloseGuiMediator += OnScreenClosed;
		GuiManager.I.Dialog.OnCloseGuiMediator += OnDialogClosed;
		base.Awake();
	}

	private void OnScreenClosed(IGuiMediatorManager manager, IView mediator)
	{
		// Any other screen closing is ignored; only the winner and loser screens end the battle.
		if (!(mediator is DLFScreenLoserMediator) && !(mediator is DLFScreenWinnerMediator))
		{
			return;
		}
		BattleFinished();
	}

	private void OnDialogClosed(IGuiMediatorManager manager, IView mediator)
	{
		if (!(mediator is DLFScreenTournamentBattleResultMediator))
		{
			return;
		}
		BattleFinished();
	}

	protected override void DisposeBehaviour()
	{
		// Each step is null-checked because the GUI manager or its screen and dialog managers may
		// already be gone during disposal.
		if (Use<IGuiManager>() != null && Use<IGuiManager>().Screen != null)
		{
			Use<IGuiManager>().Screen.OnCloseGuiMediator -= OnScreenClosed;
			if (Use<IGuiManager>().Dialog != null)
			{
				Use<IGuiManager>().Dialog.OnCloseGuiMediator -= OnDialogClosed;
			}
		}
		DestroyBattle();
		StopTurnTimer();
		StopAllCoroutines();
		base.DisposeBehaviour();
	}

	/// <summary>
	/// The arena stays hidden through loading and is only shown in StartPlayInBattle.
	/// </summary>
	private void OnEnable()
	{
		mArenaInstance.SetActive(false);
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Only the resource loader is taken from the arguments; the battle type is read from
	/// IStartBattleProxy.
	/// </summary>
	public void StartInitBattle(string _battleType, Guilds.Models.UserId _enemyLeagueId, string _enemyName, Texture _enemyAvatar, DLFBattleResourcesLoader _resourceLoader)
	{		
		mResourceLoader = _resourceLoader;
	
		mBattleType = this.Use<IStartBattleProxy>().BattleType;

		InitBattle();
	}

	public void OnStartBattleConfirm(bool _answer)
	{
		if (_answer)
		{
			InitBattle();
		}
	}
	#endregion

	#region Private methods

	private void InitBattle()
	{
		StartBattleIfConnectionIsOk();
	}

	/// <summary>
	/// Starts the battle.
	/// </summary>
	private void StartBattleIfConnectionIsOk()
	{
		/******** New first battle/return to tournament user event ********/
		if (mBattleType == "tournament_battle_simple" ||
		    mBattleType == "tournament_battle_forced")
		{
			// NOTE: current tournament battle points in DataCenter can be changed 
			// during update call of PlayerInfo right after StartBattleResponse
			// if enemy won ourtournament battle 
			if (Use<IDataCenter>().PlayerModel.Tournament.Model.BattlePoints == 0)
			{
				// A zero point count is taken as the player's first tournament battle, logged as a
				// unique player.
				UserEventLog.LogEvent(UserEventType.tournament, 1, "tournament_players_unique");	
			}
		}
		Use<IGameStateService>().ScreenPlayerVisible = false;
		ShowLoadingScreen();
	}

	private void ShowLoadingScreen()
	{
		// Does nothing outside the battle scene, so no command is sent and no loading dialog
		// appears.
		if (Locator.Updater.CurrentScene != GameScene.Battle)
		{
			return;
		}
		Use<IGuiManager>().Screen.FindExisting<DLFScreenLeagueMediator>().Close();

		// All running tweens are killed before the scene switches to battle content.
		HOTween.Kill();
		IStartBattleProxy startBattleProxy = this.Use<IStartBattleProxy>();
		DLFSharedLogicCommands.StartBattle(startBattleProxy.BattleType, startBattleProxy.EnemyLeagueId);

		var resourcesUsageMetrics = Container.Use<IResourcesUsageUtility>().GetDebugInfo();
		var resourceStorageMetrics = Container.Use<IResourceStorage>().GetDebugInfo();
		var infoLoadingMetrics = Container.Use<IInfoLoadingService>().GetDebugInfo();
		// The three debug reports are stored as one string joined by a dashed separator line.
		PlayerPreferences.LastPerformaceInfo = string.Join("\n--------------------\n", new string[] {resourcesUsageMetrics, resourceStorageMetrics, infoLoadingMetrics}) ;

		DebugLogs.D.Log("Metrics", PlayerPreferences.LastPerformaceInfo);
		Use<IGameDataLoader>().SaveGameDataImmidiately(false);

		LoadBattleScene();
	}

	private void LoadBattleScene()
	{
		mloadingMediator = Use<IGuiManager>().CreateLoadingDialog<DLFScreenBattleLoadingMediator>();
		string playerName = Use<IDataCenter>().PlayerModel.Name;
		IStartBattleProxy startBattleProxy = this.Use<IStartBattleProxy>();
		mloadingMediator.Init(playerName, startBattleProxy.EnemyName, startBattleProxy.PlayerAvatar, startBattleProxy.EnemyAvatar, DLFScreenBattleLoadingMediator.ScreenState.WAITING_LOADING, null);
		// Uses mResourceLoader, so StartInitBattle must have set it before this point.
		StartLoadingResources();
	}
	
	private void StartLoadingResources()
	{
		UserEventLog.LogEvent(UserEventType.dlf, 1, "battle_scene_objects_loading_start");
		mloadingMediator.ChangeScreenState(DLFScreenBattleLoadingMediator.ScreenState.WAITING_LOADING, null);
		mResourceLoader.CreateBattleLoadingList();
		mResourceLoader.LoadResources(OnAllResourcesLoaded);
	}

	private void OnAllResourcesLoaded()
	{
		UserEventLog.LogEvent(UserEventType.dlf, 1, "battle_scene_objects_loading_end");
		// The battle model may arrive after loading ends; in that case the handler waits for the
		// BATTLE change and removes itself before continuing.
		if (Use<IDataCenter>().PlayerModel.Battles.CurrentBattle == null)
		{
			Use<IDataCenter>().PlayerModel.OnValueChanged += OnPlayerChangedContinueLoadingBattle;
		}
		else
		{
			ContinueLoadingBattle();
		}
	}

	private void OnPlayerChangedContinueLoadingBattle(PlayerModelEvent e)
	{
		if (e.ValueType == PlayerEventType.BATTLE)
		{
			Use<IDataCenter>().PlayerModel.OnValueChanged -= this.OnPlayerChangedContinueLoadingBattle;
			ContinueLoadingBattle();
		}
	}

	private void ContinueLoadingBattle()
	{
		InstantiateViewObjects();
		// View objects are built before the final loading animation, so mBattlePlayer exists when
		// StartPlayInBattle's coroutine uses it.
		mloadingMediator.ChangeScreenState(DLFScreenBattleLoadingMediator.ScreenState.FINAL_ANIMATION, StartPlayInBattle);
	}

	private void StartPlayInBattle()
	{
		Use<IFxSoundManager>().PlayMusic(MusicTheme.Battle);
		mArenaInstance.SetActive(true);
		IGuiManager guiManager = this.Use<IGuiManager>();
		guiManager.CloseLoadingDialog();
		StartCoroutine(PlayCameraAnimation());
	}

	//Intro anim play
	private IEnumerator PlayCameraAnimation()
	{
		IScenesController controller = this.Use<IScenesController>();
		IGuiManager guiManager = this.Use<IGuiManager>();
		// Each check waits a single frame while the scene is still loading, not until loading
		// ends.
		if (controller.State == LoadingSceneSate.Loading)
		{
			yield return null;
		}
		mMainBattleCamera.GetComponent<Animation>().Play(mMainBattleCamera.GetComponent<Animation>().clip.name);
		// The camera's default clip is played, and the wait is its length minus the countdown lead
		// time.
		yield return new WaitForSeconds(mMainBattleCamera.GetComponent<Animation>().clip.length - mCountDownTimeBeforeRunTime);
		if (controller.State == LoadingSceneSate.Loading)
		{
			yield return null;
		}
		DLFScreenBattleCountDownMediator	countDown = guiManager.ShowScreen<DLFScreenBattleCountDownMediator>();
		countDown.ViewModel.Init(Forced);
		yield return new WaitForSeconds(mCountDownTime);
		if (controller.State == LoadingSceneSate.Loading)
		{
			yield return null;
		}
		FxSoundManager.Instance.SoundManager.Play("battle_start");
		mDLFScreenBattleHUDMediator = GuiManager.I.ShowScreen<DLFScreenBattleHUDMediator>();
		mDLFScreenBattleHUDMediator.Init(this, false);
		// The HUD exists only from here on, and the turn methods that use
		// mDLFScreenBattleHUDMediator rely on that.
		mDLFScreenBattleHUDMediator.OnSkillSelected += this.OnSkillItemClick;
		mDLFScreenBattleHUDMediator.OnSuperSkillSelected += OnSuperSkillItemClick;
		((DLFBattleSceneManager)Locator.BattleSceneManager).ShowTimeShiftingButton();

		UserEventLog.LogEvent(UserEventType.dlf, 1, "fight_started", mBattleType);

		// BattleStarted
		if (mBattleType == "tournament_battle_forced" ||
		    mBattleType == "tournament_battle_simple")
		{

			TournamentBattlesOnSession++;
			if (TournamentBattlesOnSession == 1)
			{
				UserEventLog.LogEvent(UserEventType.tournament, 1, "tournament_players");
			}
		}
		else if (Locator.Player != null &&
		    Locator.Player.League != null)
		{
			UserEventLog.LogEvent(UserEventType.Fight_battle, 1, Locator.Player.League.Stage.ToString(), "start_battle");
		}

		// With commands already queued, the turn is handed off before playback: the flag is
		// cleared, the timer stopped and the skill bar hidden.
		if (mBattlePlayer.mCommandsCount > 0)
			this.OnPlayerTurnOver();
		
		mBattlePlayer.StartPlayCommands();
		// Input is limited to NGUI only after the HUD and playback are set up.
		Use<IGuiManager>().AllowedInput = ScreenInput.Ngui;
	}

	private void InstantiateViewObjects()
	{		
		// Without both pivots nothing is built and mBattlePlayer is left unset.
		if (mPlayerPivot == null ||
		    mEnemyPivot == null)
		{
			DebugLogs.D.LogError("SharedLogic",  "InstantiateViewObjects() mPlayerPivot " +
				mPlayerPivot + " mEnemyPivot " + mEnemyPivot);
			return;
		}

		GameObject player = new GameObject("BattlePlayer");
		// Parented under this controller with local position, rotation and scale reset.
		DLFUtility.SetGOParent(transform, player.transform, DLFUtility.EResetTransformFlags.LOCAL_POSITION | DLFUtility.EResetTransformFlags.LOCAL_ROTATION | DLFUtility.EResetTransformFlags.LOCAL_SCALE);
		mBattlePlayer = player.AddComponent<DLFBattlePlayer>();
		mBattlePlayer.Init(mPlayerPivot.transform, mEnemyPivot.transform, this);
		// Registered so other code can resolve it through the container; DestroyBattle unregisters
		// it.
		Container.RegisterInstance<DLFBattlePlayer>(mBattlePlayer);
		
		GameObject prefab = ResourceStorage.Instance.Get<GameObject>("ObjectPreviewSettings");
		if (prefab != null)
		{
			// Kept for the whole battle and destroyed in DestroyBattle.
			mDragonPreview = Instantiate(prefab) as GameObject;
		}else{
			DebugLogs.D.LogError("Resources", "Cant load prefab " + 
                    "ObjectPreviewSettings");
		}	
	}

	private void BattleFinished()
	{
		DestroyBattle();
		((BattleSceneViewModel)Use<IScenesController>().CurrentSceneViewModel).UpdateLeague();
		// Drops the OnCloseDialog handler added by dragon selection and market dialogs during the
		// battle.
		Use<IGuiManager>().Dialog.OnCloseGuiMediator -= this.OnCloseDialog;
		Use<IFxSoundManager>().PlayMusic(MusicTheme.Common);
	}

	/// <summary>
	/// Also runs from DisposeBehaviour after BattleFinished may already have run, so every step
	/// checks for null or undoes idempotent state.
	/// </summary>
	private void DestroyBattle()
	{
		// destroy battle player
		if (mBattlePlayer != null)
		{
			mBattlePlayer.Clear();
			Destroy(mBattlePlayer.gameObject);
		}
		// Unregistered even when no battle player was created.
		Container.UnRegister<DLFBattlePlayer>();

		DestroyChildObjects(mEnemyPivot);
		DestroyChildObjects(mPlayerPivot);
		
		if (mArenaInstance != null)
		{
			mArenaInstance.SetActive(false);
		}
		
		if ( mDragonPreview != null )
		{
			Destroy(mDragonPreview);
		}

		// stop event listeners
		Locator.Player.OnValueChanged -= (OnPlayerChangedContinueLoadingBattle);

		// unload resources
		DLFBattleResourcesLoader resourcesLoader =  Use<DLFBattleResourcesLoader>();
		// The loader is resolved from the container, not taken from mResourceLoader.
		if (resourcesLoader != null)
		{
			Queue<string> list = resourcesLoader.GetBattleLoadingList();
			resourcesLoader.UnloadBattleResources(list);
			UWP.UWPWrapper.UnloadUnusedAssets(this);
		}

		// reset battle data
		Locator.Player.Battles.ClearCurrentBattle();
	}

	private void DestroyChildObjects(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}

		Transform[] children = obj.GetComponentsInChildren<Transform>();
		foreach (Transform child in children)
		{
			// GetComponentsInChildren also returns the object's own Transform, which must be
			// skipped so the pivot itself survives.
			if (child == obj.transform)
			{
				continue;
			}
			Destroy(child.gameObject);
		}
	}

	public void OnBeginPlayerTurn()
	{
		IsPlayerTurn = true;
		// The player turn flag is set first, then a dead active dragon forces a change before the
		// skill bar is shown.
		CheckPlayerDragonDead();
	}

	public void OnPlayerTurnOver()
	{
		IsPlayerTurn = false;
		StopTurnTimer();
		// Needs the HUD mediator, which PlayCameraAnimation creates.
		mDLFScreenBattleHUDMediator.SetSkillBarVisible(false);
	}

	public bool IsPlayerTurn
	{
		get
		{
			return mIsPlayerTurn;
		}
		set
		{
			mIsPlayerTurn = value;
		}
	}

	public void ApplySkill( int skillId )
	{
		// The active player dragon is looked up by mCurPlayerDragon, and its skill by the id as a
		// string; an id not among its selected skills throws KeyNotFoundException.
		DLFBattleDragonModel battle_dragon = Locator.Player.Battles.CurrentBattle.Dragons[Locator.Player.Battles.CurrentBattle.mCurPlayerDragon];
		DLFBattleDragonModel.SelectedBattleSkill dragonSkill = battle_dragon.selected_skill_ids[ skillId.ToString() ];

		// A skill still cooling down is ignored here without ending the turn.
		if (dragonSkill.coolDown == 0)
		{
			this.OnPlayerTurnOver();
			DLFSharedLogicCommands.ApplySkill(skillId);
		}
		
	}

	public void ApplySuperSkill( int skillId )
	{
		DLFSuperSkillDefinition skillDef = Locator.Def.DLFSuperSkillsDefinition.SuperSkills[skillId.ToString()];
		// With a balance of 50 and a cost of 30 the confirmation dialog opens; with a cost of 60
		// the not-enough dialog opens instead, leading to the market.
		if (Locator.Player.RealBalance >= skillDef.CostRealBalance)
		{
			// Holds the id for OnApplySuperSkillConfirm, since the dialog callback gets only a
			// bool; each new request overwrites it.
			_skillIdForYesNoMediatorProceed = skillId;
			DialogYesNoMediator dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();

			dialog.InitYesNo(Locale.Instance.GetString("dlf_apply_super_skill_by_cristalls_title"), Locale.Instance.GetString(skillDef.SkillName), Locale.Instance.GetString("dlf_apply_super_skill_by_cristalls"), skillDef.CostRealBalance, DialogYesNoMediator.CostType.RealBalance);
			dialog.OnConfirm += this.OnApplySuperSkillConfirm;
		}
		else
		{
			DialogYesNoMediator dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
			dialog.InitNotEnoughResource(Common.Models.GameCurrency.FromRealBalance(skillDef.CostRealBalance));
			dialog.OnConfirm += this.OnBuyConfirm;
		}
	}

	private void OnApplySuperSkillConfirm(bool answer)
	{
		this.OnPlayerTurnOver();
		DLFSharedLogicCommands.ApplySuperSkill(_skillIdForYesNoMediatorProceed);

		// The definition is found again by SkillId to log its cost and name for analytics.
		KeyValuePair<string, DLFSuperSkillDefinition> skillPair = Locator.Def.DLFSuperSkillsDefinition.SuperSkills.FirstOrDefault(pair => pair.Value.SkillId == _skillIdForYesNoMediatorProceed);
		UserEventLog.LogEvent(UserEventType.Fight_use_ultimate_ability, (float)skillPair.Value.CostRealBalance, skillPair.Value.SkillName, "real_cost");

		DLFBattleModel battle = Locator.Player.Battles.CurrentBattle;
		if (battle != null)
		{
			if (battle.BattleType == "tournament_battle_forced" || battle.BattleType == "tournament_battle_simple")
			{
				UserEventLog.LogEvent(UserEventType.tournament, (float)skillPair.Value.CostRealBalance, "spend_crystals", "fight_use_utlimate_ability", skillPair.Value.SkillName);
			}
		}
	}

	private void OnBuyConfirm(bool answer)
	{
		DialogMarketMediatorBase dlg = GuiManager.I.ShowDialog<DialogMarketMediatorBase>();
		dlg.Init(MarketCategories.Treasures, MarketCategoriesFilters.Reals);

		// Every dialog close then calls OnCloseDialog, which moves the battle log back and clears
		// the selection flag.
		GuiManager.I.Dialog.OnCloseGuiMediator += OnCloseDialog;

		if (mDLFScreenBattleHUDMediator != null && mDLFScreenBattleHUDMediator.GetBattleLogMediator() != null)
			mDLFScreenBattleHUDMediator.GetBattleLogMediator().checkPosition(true);
	}
	
	void OnCloseDialog(IGuiMediatorManager source, IView dialog)
	{
		if (mDLFScreenBattleHUDMediator != null && mDLFScreenBattleHUDMediator.GetBattleLogMediator() != null)
			mDLFScreenBattleHUDMediator.GetBattleLogMediator().checkPosition(false);
		mChangeDragonDialogOpened = false;
	}

	/// <summary>
	/// With isRandom, the current dragon is excluded and one of the others is picked without a
	/// dialog; otherwise a single alive dragon is picked automatically unless the change is manual,
	/// and anything else opens the selection dialog.
	/// </summary>
	public void ChangeDragon( bool manualChangeDragon, bool isRandom = false )
	{
		List<string> aliveDragonKeys = this.GetAliveDragonsKeys( isRandom );
		if( isRandom )
		{
			this.OnPlayerTurnOver();
			// Range with int arguments excludes the upper bound, so the index stays within the
			// list.
			int randomDragonKey = UnityEngine.Random.Range( 0, aliveDragonKeys.Count );
			DLFSharedLogicCommands.ChangeDragon( aliveDragonKeys[randomDragonKey] );
		}
		else
		{	
			// Example: the active dragon died and one teammate still has HP, so it is swapped in
			// at once; with two alive the player chooses.
			if (aliveDragonKeys.Count == 1 && !manualChangeDragon)
			{	
				this.OnPlayerTurnOver();
				DLFSharedLogicCommands.ChangeDragon(aliveDragonKeys[0]);
			}
			else if(!(GuiManager.I.Dialog.Current is DLFDialogBattleDragonSelectionMediator))
			{
				DLFDialogBattleDragonSelectionMediator dlfScreenBattleDragonSelection = GuiManager.I.ShowDialog<DLFDialogBattleDragonSelectionMediator>();
				dlfScreenBattleDragonSelection.Init(this, manualChangeDragon);
				
				GuiManager.I.Dialog.OnCloseGuiMediator += OnCloseDialog;
				
				if (mDLFScreenBattleHUDMediator != null && mDLFScreenBattleHUDMediator.GetBattleLogMediator() != null)
					mDLFScreenBattleHUDMediator.GetBattleLogMediator().checkPosition(true);

				mChangeDragonDialogOpened = true;
			}
		}
	}

	/// <summary>
	/// Keys of dragons with HP above zero in the current dragon's team; in random mode the current
	/// dragon's key is left out.
	/// </summary>
	public List<string> GetAliveDragonsKeys( bool isRandom = false )
	{
		DLFBattleModel model = Locator.Player.Battles.CurrentBattle;
		List<string> result = new List<string>();

		foreach( KeyValuePair<string, DLFBattleDragonModel> pair in model.GetAllDragonsInTeam( model.mCurPlayerDragon ) )
		{
			if ( pair.Value.CurHP > 0 )
			{
				if ( !isRandom )
				{
					result.Add( pair.Key );
				}
				else if ( model.mCurPlayerDragon != pair.Key )
				{
					result.Add( pair.Key );
				}
			}
		}
		
		return result;
	}

	private IEnumerator RefreshTournamentTopCoroutine()
	{
		mCanRefreshTournamentTop = false;
		// Integer division, so delays under 1000 ms become zero seconds.
		yield return new WaitForSeconds(mTournamentTopRefreshDelayMS / 1000);
		mCanRefreshTournamentTop = true;
	}

	/// <summary>
	/// Only starts the cooldown; a second call within the window does nothing.
	/// </summary>
	public void RefreshTournamentTop()
	{
		if (!mCanRefreshTournamentTop)
		{
			return;
		}
		StartCoroutine(RefreshTournamentTopCoroutine());
	}

	private void CheckPlayerDragonDead()
	{
		// A dragon at zero or negative HP triggers an automatic or dialog-based change, and both
		// skill bars are rebuilt for the new dragon.
		if( Locator.Player.Battles.CurrentBattle.Dragons[Locator.Player.Battles.CurrentBattle.mCurPlayerDragon].CurHP <= 0  )
		{
			ChangeDragon( false );
			mDLFScreenBattleHUDMediator.SetupDragonSkills();
			mDLFScreenBattleHUDMediator.SetupSuperSkills();
		}
		else
		{
			mDLFScreenBattleHUDMediator.SetSkillBarVisible( true );
		}
	}

	private void OnSuperSkillItemClick(DLFSuperSkillItemMediator script)
	{
		// A super skill missing from the cooldown map counts as ready; one with a non-zero
		// cooldown ignores the click.
		if(Locator.Player.Battles.CurrentBattle.super_skills_cooldown.ContainsKey(Convert.ToString(script.SkillID)) && Locator.Player.Battles.CurrentBattle.super_skills_cooldown[Convert.ToString(script.SkillID)].coolDown != 0)
		{
			return;
		}
		ApplySuperSkill(script.SkillID);
	}
	
	private void OnSkillItemClick(DLFSkillItemMediator script)
	{
		// The visible cooldown overlay decides between showing the wait info and applying the
		// skill.
		if (NGUITools.GetActive(script.CooldownRootGO))
		{
			DLFBattleDragonModel battle_dragon = Locator.Player.Battles.CurrentBattle.Dragons[Locator.Player.Battles.CurrentBattle.mCurPlayerDragon];
			DLFBattleDragonModel.SelectedBattleSkill dragonSkill = battle_dragon.selected_skill_ids[script.SkillID.ToString()];
			// The locale key includes the cooldown count, so each count can pick its own word
			// form.
			string sTurn = Locale.Instance.GetString("dlf_skill_cooldown_" + dragonSkill.coolDown.ToString());
			string skillName = Locale.Instance.GetString(Locator.Def.DLFSkillsDefinition.Skills[script.SkillID.ToString()].SkillName);
			string showInfoSkillCooldown = Locale.Instance.GetString("dlf_show_skill_cooldown_info");
			
			DialogYesNoMediator dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
			string msg = showInfoSkillCooldown + " " + skillName;
			int MsgLength = 37;

			// Messages just short of 37 chars get two spaces per missing char; e.g. with a 5-char
			// turn word and a 30-char message, 7 are missing and 14 spaces are added.
			if(msg.Length >= MsgLength - (4 + sTurn.Length)  && msg.Length < MsgLength)
			{
				int charsMissing = MsgLength - msg.Length;
				for(int i=0; i < charsMissing * 2; i++)
				{
					msg += " ";
				}
			}
			
			dialog.InitOK(string.Empty, msg + " " + dragonSkill.coolDown.ToString() + " " + sTurn, "close", false);
		}
		else
		{
			this.ApplySkill(script.SkillID);
		}
	}

	#region Battle Log Timer
	public void StopTurnTimer()
	{
		if (mTimer != null)
		{
			mTimer.Stop();
			mTimer.OnTick -= OnTickHandler;
			mTimer.OnTimeIsUp -= OnTimeIsUpHandler;
			mTimer = null;
		}
	}

	/// <summary>
	/// Does nothing while a timer already runs; the total time is the turn time plus the lead time
	/// before the visible countdown.
	/// </summary>
	public void StartTurnTimer()
	{
		if (mTimer == null)
		{
			mTimer = Timer.Create<DummyTimer>();
			mTimer.SetTime(Locator.Def.DLFCommonDefinition.TurnTime + Locator.Def.DLFCommonDefinition.TurnTimeBeforeTimer, 0);
			mTimer.OnTick += OnTickHandler;
			mTimer.OnTimeIsUp += OnTimeIsUpHandler;
		}
	}

	public void PauseResumeTurnTimer()
	{
		// Passes the timer's enabled flag to Pause, and does nothing while mMarketOpened is set.
		if( mTimer != null && !mMarketOpened)
			mTimer.Pause( mTimer.enabled );
	}

	public void PauseResumeTurnTimer( bool isPaused )
	{
		if( mTimer != null)
			mTimer.Pause( isPaused );
	}

	protected DummyTimer mTimer;
	
	protected void OnTickHandler(Timer timer, float val)
	{
		// The remaining time is cut to whole seconds before conversion, so 19.7 s left shows as
		// 19.
		TimeSpan timeLeft = TimeSpan.FromMilliseconds((long)(mTimer.timeValue - mTimer.timeCounted) * 1000L);
		StringBuilder time = new StringBuilder();
		StringBuilder tspan = new StringBuilder();
		
		// During the lead time only the select-skill prompt is shown; e.g. with TurnTime 20 and a
		// 5 s lead, the first 5 seconds show the prompt and then the countdown from 20.
		if (timeLeft.TotalSeconds > Locator.Def.DLFCommonDefinition.TurnTime)
		{
			tspan.Append(Locale.Instance.GetString("dlf_battle_log_DLFSelectSkill"));
		}
		else
		{
			time.Append(timeLeft.TotalSeconds);
			time.Append(" ");
			time.Append(Locale.Instance.GetString("secs_stamp"));

			tspan.Append(Locale.Instance.GetString("dlf_battle_log_DLFBeginPlayerTurnCommand"));
			tspan.Append(" ");
			// The seconds text is wrapped in mFormat, NGUI color markup.
			tspan.AppendFormat(mFormat, time.ToString());
		}

		if (mDLFScreenBattleHUDMediator.GetBattleLogMediator() != null )
		{
			if (mDLFScreenBattleHUDMediator.GetBattleLogMediator().CheckBattleLogMessageLable())
				mDLFScreenBattleHUDMediator.GetBattleLogMediator().Add(tspan.ToString());
		}

	}

	protected void OnTimeIsUpHandler(Timer timer)
	{
		if (Locator.HasError)
		{
			return;
		}
		// Add change turn to BattleLog
		if(mDLFScreenBattleHUDMediator.GetBattleLogMediator() != null)
		{
			if (mDLFScreenBattleHUDMediator.GetBattleLogMediator().CheckBattleLogMessageLable())
				mDLFScreenBattleHUDMediator.GetBattleLogMediator().Add(Locale.Instance.GetString("dlf_change_turn"));
		}
		// Closing dialogs can call OnCloseDialog, which clears the selection flag, so it is saved
		// first and restored for CheckRandomDragon.
		bool changeDragonDialogOpened = mChangeDragonDialogOpened;
		CloseOpenedDialogs();
		mChangeDragonDialogOpened = changeDragonDialogOpened;
		CheckRandomDragon();
		mChangeDragonDialogOpened = false;
	}


	private void CheckRandomDragon()
	{
		// If no selection dialog was open the turn is ended and skipped; if one was open, a random
		// alive teammate replaces the dragon.
		if(!mChangeDragonDialogOpened)
		{
			this.OnPlayerTurnOver();
			StartCoroutine( SkipTurnRoutine() );
		}
		else
		{
			this.ChangeDragon( false, true );
		}
	}

	private void CloseOpenedDialogs()
	{
		GuiManager.I.Dialog.CloseAll(true);
		if (mDLFScreenBattleHUDMediator != null && mDLFScreenBattleHUDMediator.GetBattleLogMediator() != null)
			mDLFScreenBattleHUDMediator.GetBattleLogMediator().checkPosition(false);
	}

	private IEnumerator SkipTurnRoutine()
	{
		// The skip command is sent one second after the turn ends.
		yield return new WaitForSeconds(1.0f);
		DLFSharedLogicCommands.SkipTurn();	
	}
	#endregion
	#endregion

	#region Private members
	private int _skillIdForYesNoMediatorProceed;
	/// <summary>
	/// NGUI color markup that shows its argument in yellow.
	/// </summary>
	protected string mFormat = "[ffff00]{0}[-]";
	#endregion
}
