// Scenes controller: switches between the main scene and the arena. The
// engine's scene files are not written, so a switch loads the level and makes what the scene holds:
// its root script (Core in the main scene, DLFBattleSceneManager in the arena) and their references.
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public class ScenesController : ServiceBase, IScenesController
{
    public ScenesController()
    {
        // The app starts in the main scene, which holds Core.
        CurrentScene = PreviousScene = GameScene.Main;
    }

    public GameScene CurrentScene { get; private set; }

    public GameScene PreviousScene { get; private set; }

    /// <summary>The arena's view model while in the arena; the main scene has none.</summary>
    public ISceneViewModel CurrentSceneViewModel { get; private set; }

    public LoadingSceneSate State { get; private set; }

    public void SwitchSceneTo(GameScene toScene)
    {
        if (CurrentSceneViewModel != null)
        {
            CurrentSceneViewModel.ForceStopLoading();
            CurrentSceneViewModel.Dispose();
            CurrentSceneViewModel = null;
        }

        PreviousScene = CurrentScene;
        CurrentScene = toScene;
        State = LoadingSceneSate.Loading;
        if (toScene == GameScene.Battle)
        {
            CurrentSceneViewModel = new BattleSceneViewModel();
            CurrentSceneViewModel.Load();
        }
        else
        {
            LoadMainScene();
        }
        State = CurrentSceneViewModel == null || CurrentSceneViewModel.IsWorkFinished ? LoadingSceneSate.Loaded : LoadingSceneSate.Loading;
    }

    /// <summary>The main scene: Core with its GUI manager, memory chart and fps meter, each on an object of its own.</summary>
    private static void LoadMainScene()
    {
        Application.LoadLevel(Constants.MAIN_SCENE_NAME);
        GameObject root = Inactive("Core");
        Core core = root.AddComponent<Core>();
        Wire(core, "mGuiManager", new GameObject("GUIManager").AddComponent<GUIManager>());
        Wire(core, "mMemoryChart", new GameObject("MemoryChart").AddComponent<SimpleLineChart>());
        Wire(core, "mFpsMeter", new GameObject("FPS").AddComponent<HUDFPS>());
        Wake(root);
    }

    /// <summary>
    /// The arena: a GUI manager for its dialogs, the root of the dragons' floating texts, and DLFBattleSceneManager with its camera, memory
    /// chart and dialog layer (the time-shifting button's prefab is not shipped: a blank one).
    /// </summary>
    public static void LoadArena()
    {
        Application.LoadLevel(Constants.BATTLE_SCENE_NAME);
        new GameObject("GUIManager").AddComponent<GUIManager>();
        new GameObject("HUDRoot").AddComponent<HUDRoot>();
        GameObject root = Inactive("DLFBattleSceneManager");
        DLFBattleSceneManager manager = root.AddComponent<DLFBattleSceneManager>();
        Wire(manager, "mRenderToTextureCamera", new GameObject("RenderToTextureCamera").AddComponent<Camera>());
        Wire(manager, "mLineChart", new GameObject("MemoryChart").AddComponent<SimpleLineChart>());
        Wire(manager, "mDialogLayer", new GameObject("DialogLayer"));
        Wire(manager, "mTimeShiftingButtonPrefab", Resources.Load<GameObject>("TimeShiftingButton"));
        Wake(root);
    }

    // A scene's stored references are set before its scripts wake.
    private static GameObject Inactive(string name)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    private static void Wire(Component owner, string field, Object value)
    {
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);
    }

    // Awake, then OnLevelWasLoaded, as the engine tells a loaded scene's objects.
    private static void Wake(GameObject root)
    {
        root.SetActive(true);
        root.SendMessage("OnLevelWasLoaded", 0, SendMessageOptions.DontRequireReceiver);
    }
}
