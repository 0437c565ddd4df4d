/*
 * Opens the training center screen for a chosen dragon and coordinates loading its arena, dragon
 * and dummy dragon through a resource loader created on first use. Each load callback reports a
 * finished task to the screen. Once all three objects are present, the screen is initialized if
 * that did not already happen, and then it receives the loaded objects. After that, mDialogShown
 * sends later dragon loads to OnChangedDragonLoaded. ScreenClosed restores the camera and input
 * and clears the loaded state.
 */
using Garsatia.Gui;
using UnityEngine;

public class TrainingCenterScreenLauncher : ITrainingCenterDragonSelectionInitiator, ITrainingCenterScreenController
{
	readonly DLFTrainingCenterMapObjectModel _tcModel;
	IServiceContainer container;
	DLFScreenTrainingCenterMediator mTrainingCenterScreen;
	DLFTrainingCenterResourcesLoader mResourceLoader;
	DragonObjectModel mDragonObjectModel;
	bool mDialogShown;

	GameObject mLoadedArena;
	GameObject mLoadedDragon;
	GameObject mLoadedDummyDragon;

	public TrainingCenterScreenLauncher(DLFTrainingCenterMapObjectModel tcModel, IServiceContainer _container)
	{
		_tcModel = tcModel;
		container = _container;
	}

	public DragonObjectModel CurrentDragon
	{
		get { return mDragonObjectModel; }
	}

	public void OnDragonSelected(DragonObjectModel _dragonModel)
	{
		// The loader is reused across openings, so its handlers are subscribed only once.
		if (mResourceLoader == null)
		{
			mResourceLoader = new DLFTrainingCenterResourcesLoader();
			mResourceLoader.ArenaObjectLoaded += ArenaObjectLoaded;
			mResourceLoader.DragonObjectLoaded += DragonObjectLoaded;
			mResourceLoader.DummyDragonLoaded += DummyDragonLoaded;
			mResourceLoader.SkillFXLoaded += SkillFXLoaded;
		}
		mDragonObjectModel = _dragonModel;
		mTrainingCenterScreen = GuiManager.I.CreateView<DLFScreenTrainingCenterMediator>();
		mTrainingCenterScreen.InitLauncher(this);

		// If the GUI shows before loading, the screen is initialized now; otherwise it only
		// displays dragon info, and CheckAllResourcesLoaded initializes it later.
		if (mTrainingCenterScreen.ShowGUIBeforeLoading)
		{
			InitTrainingCenterScreen();
		}
		else
		{
			mTrainingCenterScreen.DisplayDragonInfo(mDragonObjectModel);
		}

		mResourceLoader.Init();

		mTrainingCenterScreen.OnLoadingTasksStarted();
		mResourceLoader.StartArenaLoading();
		mResourceLoader.StartDragonLoading(_dragonModel);
		mResourceLoader.StartDummyDragonLoading();
	}

	void InitTrainingCenterScreen()
	{
		// The Disobey state opens the learning variant of the screen.
		if (_tcModel.StateId == TrainigCenterState.Disobey)
			mTrainingCenterScreen.InitLearningState(_tcModel, mDragonObjectModel);
		else
			mTrainingCenterScreen.Init(_tcModel, mDragonObjectModel);
	}

	void DummyDragonLoaded(GameObject _obj)
	{
		mTrainingCenterScreen.OnLoadingTaskFinished();
		mLoadedDummyDragon = _obj;
		CheckAllResourcesLoaded();
	}

	void DragonObjectLoaded(GameObject _obj)
	{
		mTrainingCenterScreen.OnLoadingTaskFinished();
		mLoadedDragon = _obj;
		// Before the first full load, a dragon result counts toward the three-object check;
		// afterwards it comes from DragonChanged and swaps the dragon.
		if (!mDialogShown)
		{
			CheckAllResourcesLoaded();
			return;
		}
		mTrainingCenterScreen.OnChangedDragonLoaded(mLoadedDragon);
	}

	void ArenaObjectLoaded(GameObject _obj)
	{
		mTrainingCenterScreen.OnLoadingTaskFinished();
		mLoadedArena = _obj;
		CheckAllResourcesLoaded();
	}

	void SkillFXLoaded()
	{
		mTrainingCenterScreen.OnSkillLoaded();
	}

	void CheckAllResourcesLoaded()
	{
		// This works whatever order the three loads finish in, and runs the setup only once per
		// opening.
		if (mDialogShown || mLoadedArena == null || mLoadedDragon == null || mLoadedDummyDragon == null)
			return;
		mDialogShown = true;

		if (!mTrainingCenterScreen.ShowGUIBeforeLoading)
		{
			InitTrainingCenterScreen();
		}
		mTrainingCenterScreen.OnTrainingArenaLoaded(mLoadedArena, mLoadedDragon, mLoadedDummyDragon);
	}

	public void LoadFXForSkill(DLFSkillDefiition _skillDefinition)
	{
		mResourceLoader.StartSkillFXLoading(_skillDefinition);
	}

	public void DragonChanged(DragonObjectModel _dragonModel)
	{
		mResourceLoader.StartDragonLoading(_dragonModel);
	}

	public void ScreenOpened(Camera _mainCamera)
	{
		// Input and the main camera stay off while the screen is open; ScreenClosed turns both
		// back on and tolerates a null camera.
		container.Use<ICameraMoverSwitcher>().CurrentScreenInputEnable = false;
		_mainCamera.gameObject.SetActive(false);
	}

	public void ScreenClosed(Camera _mainCamera)
	{
		if (_mainCamera != null)
		{
			_mainCamera.gameObject.SetActive(true);
		}
		container.Use<ICameraMoverSwitcher>().CurrentScreenInputEnable = true;
		// Resetting these fields makes the next opening wait for fresh loads instead of reusing
		// old objects.
		mLoadedArena = null;
		mLoadedDragon = null;
		mLoadedDummyDragon = null;
		mDialogShown = false;
		mResourceLoader.UnloadAssets();
	}
}
