/*
 * Reports GUI mediators opening and closing, exposes the current view, and handles uGUI blocker
 * miss-clicks.
 */
using System;

using UnityEngine;

public interface IGuiMediatorManager
{
    event Action<IGuiMediatorManager, IView> OnOpenGuiMediator;
    event Action<IGuiMediatorManager, IView> OnCloseGuiMediator;

    void OnUguiMissClick(BlockerInputEventArgs eventData);

    IView Current { get; }
}
