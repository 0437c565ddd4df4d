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
}
