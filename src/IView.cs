/*
 * Declares a disposable view that works with a view model and a service container. It reports its
 * ViewType, can point to a Next view, and has lifecycle calls for creation, focus, blur, update
 * and close. Listeners are notified through a CloseHandler event, which can be cleared in one
 * call.
 */
using System;
using UnityEngine;

public partial interface IView : IDisposable {

    Type ViewModelType { get; }

    bool ContainsViewModel { get; }

    IViewModel GetViewModel();

    /// <summary>
    /// setForChildren defaults to true when omitted.
    /// </summary>
    void SetViewModel(IViewModel model, IViewModelFactory factory, bool setForChildren = true);

    void SetContainer(IServiceContainer container);

    bool IsDisposed { get; }

    Component Component { get; }

    IView Next { get; set; }

    string PrefabName { get; set; }

    ViewType ViewType { get; }

    void EnableOnceLateUpdateCall();

    event Action<IView> CloseHandler;

    void ClearCloseHandler();

    void SkipFirstCycle();

    void OnFocuse();

    void OnBlur();

    void Update();

    void Close();

    void OnCreate();

    void AddButtonAction(UIButton button, EventDelegate.Callback callback);

    void AddButtonAction(LabeledButton button, EventDelegate.Callback callback);
}

/// <summary>
/// Categories a view reports through ViewType, with values in declaration order starting at Screen
/// as 0.
/// </summary>
public enum ViewType {
    Screen,
    Dialog,
    DropDownDialog,
    ChildComponent,
    Effect,
    SceneObject,
    Scenario,
    Banner,
    Mail
}
