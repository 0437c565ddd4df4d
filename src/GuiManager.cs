// GUI framework: the GUI manager - a scene object that opens views under
// its screen, dialog, drop-down and scenario roots, holds the dialog and screen managers, and
// registers the GUI services in the container.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using ViewCreation;

public class GuiManager : MonoBehaviour, IGuiManager
{
    private readonly Dictionary<ViewType, GameObject> _roots = new Dictionary<ViewType, GameObject>();
    private DialogManager _dialog;
    private ScreensManager _screen;
    private IView _loadingDialog;
    private IServiceContainer _container;

    public static GuiManager I { get; private set; }

    public static Camera Camera { get; private set; }

    public static string ResolutionInfoMesaage
    {
        get { return string.Format("Resolution: {0}x{1}, YRate {2}", UnityEngine.Screen.width, UnityEngine.Screen.height, I != null ? I.YRate : 0f); }
    }

    public IDialogManager Dialog
    {
        get { return _dialog; }
    }

    public IScreensManager Screen
    {
        get { return _screen; }
    }

    Camera IGuiManager.Camera
    {
        get { return Camera; }
    }

    public GameObject Camera3d { get; private set; }

    public TutorialObjectRegister TutorialObjectRegister { get; private set; }

    public TutorGUI TutorGUI { get; private set; }

    public ScreenInput AllowedInput { get; set; }

    public bool LockBackButton { get; set; }

    /// <summary>Screen pixels per GUI unit (the GUI is laid out 720 units high).</summary>
    public float YRate
    {
        get { return UnityEngine.Screen.height / 720f; }
    }

    public bool IsDisposed { get; private set; }

    public void SetContainer(IServiceContainer container)
    {
        _container = container;
    }

    public void OnContainerSet()
    {
    }

    protected virtual void Awake()
    {
        I = this;
        TutorialObjectRegister = new TutorialObjectRegister();
        var tutorLayer = new GameObject("TutorGUI");
        tutorLayer.transform.SetParent(transform, false);
        tutorLayer.SetActive(false);
        TutorGUI = new TutorGUI(tutorLayer);
        AllowedInput = ScreenInput.Ngui | ScreenInput.Ugui;
        _dialog = new DialogManager(this);
        _screen = new ScreensManager(this);
        Camera = GetComponentInChildren<Camera>();
        if (Camera == null)
            Camera = new GameObject("GuiCamera", typeof(Camera)).GetComponent<Camera>();
        Camera.transform.SetParent(transform, false);
        Camera3d = new GameObject("Camera3d", typeof(Camera));
        Camera3d.transform.SetParent(transform, false);
        RegisterServices(Locator.Container);
    }

    /// <summary>
    /// The GUI with the game around it: the data center, tools, input, cameras, map, quest hints,
    /// core and room switcher become services the views use (by their types and service
    /// interfaces).
    /// </summary>
    public void Init(IDataCenter dataCenter, object toolManager, object viewInput, object gameCamera, object mapView,
        object questHintAction, MonoBehaviour core, object switchRoomController)
    {
        var container = _container ?? Locator.Container;
        RegisterServices(container);
        foreach (object service in new[] { dataCenter, toolManager, viewInput, gameCamera, mapView, questHintAction, core, switchRoomController })
        {
            if (!(service is IServiceBase))
                continue;
            foreach (Type type in new[] { service.GetType() }.Concat(service.GetType().GetInterfaces()))
            {
                if (typeof(IServiceBase).IsAssignableFrom(type) && type != typeof(IServiceBase) && type != typeof(IViewService)
                    && type != typeof(IModelService) && !(bool)IsRegistredMethod.MakeGenericMethod(type).Invoke(container, null))
                    RegisterInstance.MakeGenericMethod(type).Invoke(container, new[] { service });
            }
        }
    }

    private static readonly MethodInfo RegisterInstance = typeof(IServiceContainer).GetMethod("RegisterInstance");
    private static readonly MethodInfo IsRegistredMethod = typeof(IServiceContainer).GetMethod("IsRegistred");

    /// <summary>The GUI without the game around it (test scenes): only the GUI services.</summary>
    public void InitNoEnv()
    {
        RegisterServices(_container ?? Locator.Container);
    }

    protected void RegisterServices(IServiceContainer container)
    {
#pragma warning disable 618
        container.RegisterInstance<IGuiManager>(this);
#pragma warning restore 618
        if (!container.IsRegistred<IViewModelFactory>())
            container.RegisterType<IViewModelFactory, ViewModelFactory>();
        if (!container.IsRegistred<IViewFactory>())
            container.RegisterType<IViewFactory, ViewFactory>();
        if (!container.IsRegistred<IScenarioService>())
            container.RegisterType<IScenarioService, ScenarioService>();
        if (!container.IsRegistred<IGuiDropDownManager>())
            container.RegisterType<IGuiDropDownManager, GuiDropDownManager>();
        if (!container.IsRegistred<ICameraMoverSwitcher>())
            container.RegisterType<ICameraMoverSwitcher, CameraMoverSwitcher>();
    }

    /// <summary>
    /// A view of type T: a dialog opens in front of the others, a screen over the current one;
    /// any other view is made under the parent (or its root) and destroyed when it closes.
    /// </summary>
    public T CreateView<T>(GameObject parent = null, GameObject prefab = null, IViewModel viewModel = null) where T : class, IView
    {
        ViewType type = _container.Use<IViewFactory>().GetViewType(typeof(T));
        if (parent == null && type == ViewType.Dialog)
            return _dialog.Show<T>(prefab, viewModel, ShowMethod.AddFront, null);
        // A screen made with no parent opens over the current one (the training center's launcher).
        if (parent == null && type == ViewType.Screen)
            return _screen.ShowScreen<T>();
        T view = Build<T>(parent ?? Root(type), prefab, viewModel);
        view.CloseHandler += DestroyView;
        return view;
    }

    public T ShowDialog<T>(IView owner = null, GameObject prefab = null, ShowMethod showMethod = ShowMethod.Queued, Action<T> callback = null) where T : class, IView
    {
        T dialog = _dialog.Show(prefab, null, showMethod, callback);
        if (owner != null)
            dialog.Next = owner;
        return dialog;
    }

    public T ShowScreen<T>(bool permanent = false) where T : class, IView
    {
        return _screen.ShowScreen<T>(permanent);
    }

    /// <summary>Opens a dialog on the given prefab in front of the others (the boot's loading dialog).</summary>
    public T AddToDialog<T>(GameObject prefab) where T : class, IView
    {
        return _dialog.Show<T>(prefab, null, ShowMethod.AddFront, null);
    }

    /// <summary>Views of type T open on the prefab of this name.</summary>
    public void AddToMap<T>(string prefabName)
    {
        GuiMediatorsMap.Shared[typeof(T)] = prefabName;
    }

    public T CreateLoadingDialog<T>() where T : class, IView
    {
        CloseLoadingDialog();
        T dialog = _dialog.Show<T>(null, null, ShowMethod.AddFront, null);
        _loadingDialog = dialog;
        return dialog;
    }

    public void CloseLoadingDialog()
    {
        if (_loadingDialog != null)
            _dialog.CloseDialog(_loadingDialog);
        _loadingDialog = null;
    }

    public void CloseAll()
    {
        _dialog.CloseAll();
        _screen.CloseAll();
    }

    public void BringForward(GameObject go)
    {
        NGUITools.AdjustDepth(go, NGUITools.CalculateNextDepth(gameObject));
    }

    /// <summary>The panels under the object get depths 0, 1, 2... in their current order.</summary>
    public void NormalizeChildPanelDepths(GameObject go)
    {
        var panels = new List<UIPanel>(go.GetComponentsInChildren<UIPanel>(true));
        panels.Sort((a, b) => a.depth.CompareTo(b.depth));
        for (int i = 0; i < panels.Count; i++)
            panels[i].depth = i;
    }

    /// <summary>Input goes to the GUI system (uGUI or NGUI) of the view in front.</summary>
    public void SetInputToCurrentView()
    {
        IView current = _dialog.Current ?? _screen.Current;
        if (current == null)
            AllowedInput = ScreenInput.Ngui | ScreenInput.Ugui;
        else
            AllowedInput = current.GetType().IsDefined(typeof(MediatorUguiAttribute), true) ? ScreenInput.Ugui : ScreenInput.Ngui;
    }

    public RenderTexture CreateRenderTexture()
    {
        return new RenderTexture(UnityEngine.Screen.width, UnityEngine.Screen.height, 24);
    }

    /// <summary>
    /// The back key: the front dialog's own handler (IBackButtonHandler), else that dialog closes;
    /// with no dialog, the screen's own handler, else back to the main screen. False when locked
    /// or nothing is open.
    /// </summary>
    public bool HandleBackButton()
    {
        if (LockBackButton)
            return false;
        IView view = _dialog.Current ?? _screen.Current;
        if (view == null)
            return false;
        var handler = view as IBackButtonHandler;
        if (handler != null)
            handler.OnBackButton();
        else if (view == _dialog.Current)
            _dialog.CloseDialog(view);
        else
            _screen.ShowMainScreen();
        return true;
    }

    protected virtual void Update()
    {
        // The game's BackButtonListener, when the scene has one, handles the key itself.
        if (Input.GetKeyDown(KeyCode.Escape) && (BackButtonListenerType == null || FindObjectOfType(BackButtonListenerType) == null))
            HandleBackButton();
        if (_container != null && _container.IsRegistred<IScenarioService>())
        {
            var scenarios = _container.Use<IScenarioService>() as ScenarioService;
            if (scenarios != null)
                scenarios.OnFrame();
        }
    }

    private static readonly Type BackButtonListenerType = Type.GetType("BackButtonListener");

    internal T Build<T>(GameObject parent, GameObject prefab, IViewModel viewModel) where T : class, IView
    {
        return (T)_container.Use<IViewFactory>().CreateView(typeof(T), parent, prefab, viewModel);
    }

    internal void DestroyView(IView view)
    {
        view.ClearCloseHandler();
        _container.Use<IViewFactory>().DestroyView(view);
    }

    internal GameObject Root(ViewType type)
    {
        GameObject root;
        if (!_roots.TryGetValue(type, out root) || !root)
        {
            root = new GameObject(type + "s");
            root.transform.SetParent(transform, false);
            _roots[type] = root;
        }
        return root;
    }

    protected virtual void OnDestroy()
    {
        IsDisposed = true;
        if (I == this)
            I = null;
    }
}
