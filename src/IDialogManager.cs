using System;

using UnityEngine;

public interface IDialogManager : IGuiMediatorManager
{
    void SetCurrentDialog(IView dialog);

    /// <summary>
    /// clearQueue defaults to true; pass false to leave the queue as is.
    /// </summary>
    void CloseAll(bool clearQueue = true);

    void CloseDialog(IView dialogToClose);

    /// <summary>
    /// Finds the current IView type.
    /// </summary>
    /// <returns>The current dialog.</returns>
    /// <param name="dialogType">Dialog type.</param>
    T Find<T>() where T : class, IView;

    IView Find(Type type);

    /// <summary>
    /// Opens a dialog of type T (on the prefab given, else its own) as the show method says; the
    /// callback runs when it comes to the front.
    /// </summary>
    T ShowDialog<T>(GameObject prefab = null, ShowMethod showMethod = ShowMethod.Queued, Action<T> callback = null) where T : class, IView;
}
