// Training center screen: the dragon training arena with the chosen dragon and the practice dummy,
// opened by its launcher once they have loaded (a loading mark counts the loads); the back key leaves it for the main screen.
using UnityEngine;

public class DLFScreenTrainingCenterMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    private const int LOADING_TASKS = 3;

    [SerializeField] private bool mShowGUIBeforeLoading;
    [SerializeField] private UILabel mDragonNameLabel;
    [SerializeField] private UILabel mDragonLevelLabel;
    [SerializeField] private UILabel mLoadingLabel;
    [SerializeField] private GameObject mLoadingMark;
    [SerializeField] private GameObject mLearningPanel;

    private ITrainingCenterScreenController mLauncher;
    private int mFinishedTasks;
    private GameObject mArena;
    private GameObject mDragon;
    private GameObject mDummyDragon;
    // The camera the screen turned off: Camera.main no longer finds it once it is off.
    private Camera mMainCamera;

    public override ViewType ViewType
    {
        get { return ViewType.Screen; }
    }

    /// <summary>True when the screen is set up before the arena has loaded rather than after.</summary>
    public bool ShowGUIBeforeLoading
    {
        get { return mShowGUIBeforeLoading; }
    }

    public void InitLauncher(ITrainingCenterScreenController launcher)
    {
        mLauncher = launcher;
    }

    public void DisplayDragonInfo(DragonObjectModel dragon)
    {
        mDragonNameLabel.text = dragon.Name;
        mDragonLevelLabel.text = dragon.Level.ToString();
    }

    public void Init(DLFTrainingCenterMapObjectModel trainingCenter, DragonObjectModel dragon)
    {
        DisplayDragonInfo(dragon);
        NGUITools.SetActive(mLearningPanel, false);
    }

    /// <summary>As Init, with the learning panel shown: the center's dragon is still learning.</summary>
    public void InitLearningState(DLFTrainingCenterMapObjectModel trainingCenter, DragonObjectModel dragon)
    {
        DisplayDragonInfo(dragon);
        NGUITools.SetActive(mLearningPanel, true);
    }

    public void OnLoadingTasksStarted()
    {
        mFinishedTasks = 0;
        NGUITools.SetActive(mLoadingMark, true);
        mLoadingLabel.text = mFinishedTasks + "/" + LOADING_TASKS;
    }

    public void OnLoadingTaskFinished()
    {
        mFinishedTasks++;
        mLoadingLabel.text = mFinishedTasks + "/" + LOADING_TASKS;
    }

    public void OnTrainingArenaLoaded(GameObject arena, GameObject dragon, GameObject dummyDragon)
    {
        mArena = (GameObject)Object.Instantiate(arena);
        mDragon = (GameObject)Object.Instantiate(dragon);
        mDummyDragon = (GameObject)Object.Instantiate(dummyDragon);
        NGUITools.SetActive(mLoadingMark, false);
        mMainCamera = Camera.main;
        mLauncher.ScreenOpened(mMainCamera);
    }

    /// <summary>The dragon chosen anew replaces the one in the arena.</summary>
    public void OnChangedDragonLoaded(GameObject dragon)
    {
        Object.Destroy(mDragon);
        mDragon = (GameObject)Object.Instantiate(dragon);
    }

    public void OnSkillLoaded()
    {
        NGUITools.SetActive(mLoadingMark, false);
    }

    public override void Close()
    {
        Object.Destroy(mArena);
        Object.Destroy(mDragon);
        Object.Destroy(mDummyDragon);
        if (mLauncher != null)
            mLauncher.ScreenClosed(mMainCamera);
        base.Close();
    }

    public void OnBackButtonPress()
    {
        GuiManager.I.Screen.ShowMainScreen();
    }
}
