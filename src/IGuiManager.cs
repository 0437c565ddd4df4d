// GUI framework: the GUI manager as a service - opens views, dialogs and
// screens, and holds the dialog and screen managers.
using System;
using UnityEngine;

public interface IGuiManager : IViewService
{
    IDialogManager Dialog { get; }

    IScreensManager Screen { get; }

    Camera Camera { get; }

    /// <summary>The object of the GUI's 3D camera: widgets that follow the world (the cursor) go under it.</summary>
    GameObject Camera3d { get; }

    TutorialObjectRegister TutorialObjectRegister { get; }

    TutorGUI TutorGUI { get; }

    ScreenInput AllowedInput { get; set; }

    bool LockBackButton { get; set; }

    T CreateView<T>(GameObject parent = null, GameObject prefab = null, IViewModel viewModel = null) where T : class, IView;

    T ShowDialog<T>(IView owner = null, GameObject prefab = null, ShowMethod showMethod = ShowMethod.Queued, Action<T> callback = null) where T : class, IView;

    T ShowScreen<T>(bool permanent = false) where T : class, IView;

    T CreateLoadingDialog<T>() where T : class, IView;

    void CloseLoadingDialog();

    void CloseAll();

    void BringForward(GameObject go);

    void NormalizeChildPanelDepths(GameObject go);

    void SetInputToCurrentView();

    RenderTexture CreateRenderTexture();
}
