// GUI framework: the open dialogs, front one current, and those queued
// behind them; a closed dialog is destroyed and the next queued one comes to the front.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DialogManager : IDialogManager
{
    private readonly GuiManager _gui;
    /// <summary>
    /// Open dialogs in opening order. The last entry is the front, current dialog.
    /// </summary>
    private readonly List<IView> _open = new List<IView>();
    /// <summary>
    /// Dialogs already built but hidden, first in, first out, each with the callback to run when it
    /// comes to the front.
    /// </summary>
    private readonly List<KeyValuePair<IView, Action>> _queued = new List<KeyValuePair<IView, Action>>();

    public DialogManager(GuiManager gui)
    {
        _gui = gui;
    }

    public event Action<IGuiMediatorManager, IView> OnOpenGuiMediator;
    public event Action<IGuiMediatorManager, IView> OnCloseGuiMediator;

    public IView Current
    {
        get { return _open.Count > 0 ? _open[_open.Count - 1] : null; }
    }

    public T ShowDialog<T>(GameObject prefab = null, ShowMethod showMethod = ShowMethod.Queued, Action<T> callback = null) where T : class, IView
    {
        return Show(prefab, null, showMethod, callback);
    }

    internal T Show<T>(GameObject prefab, IViewModel viewModel, ShowMethod showMethod, Action<T> callback) where T : class, IView
    {
        // CloseOthers keeps the queue. Closing the last open dialog therefore brings the first
        // queued one to the front, and then this dialog opens on top of it.
        if (showMethod == ShowMethod.CloseOthers)
            CloseAll(false);
        var dialog = _gui.Build<T>(_gui.Root(ViewType.Dialog), prefab, viewModel);
        // Every close, from any path, goes through OnClosed, which keeps both lists in step and
        // destroys the view.
        dialog.CloseHandler += OnClosed;
        Action show = () =>
        {
            if (callback != null)
                callback(dialog);
        };
        // A queued dialog is built now but kept inactive, and its callback waits until it reaches
        // the front. Any other method, or a queued dialog with nothing open, opens and runs its
        // callback at once.
        if (showMethod == ShowMethod.Queued && Current != null)
        {
            dialog.Component.gameObject.SetActive(false);
            _queued.Add(new KeyValuePair<IView, Action>(dialog, show));
        }
        else
        {
            Open(dialog);
            show();
        }
        return dialog;
    }

    public void SetCurrentDialog(IView dialog)
    {
        // The dialog is moved to the top of the open list. A dialog taken from the queue this way
        // drops its deferred callback.
        _queued.RemoveAll(p => p.Key == dialog);
        _open.Remove(dialog);
        Open(dialog);
    }

    public void CloseAll(bool clearQueue = true)
    {
        if (clearQueue)
        {
            // Iterates over a copy because the list is modified in the loop. The close handler is
            // cleared first, so destroying a queued dialog does not run OnClosed.
            foreach (var pair in _queued.ToList())
            {
                _queued.Remove(pair);
                pair.Key.ClearCloseHandler();
                _gui.DestroyView(pair.Key);
            }
        }
        // Each open dialog closes through its own Close. With clearQueue false, closing the last
        // one promotes the next queued dialog.
        foreach (var dialog in _open.ToList())
            CloseDialog(dialog);
    }

    public void CloseDialog(IView dialogToClose)
    {
        // Null or already disposed dialogs are ignored. So are dialogs this manager does not
        // track.
        if (dialogToClose == null || dialogToClose.IsDisposed)
            return;
        if (_open.Contains(dialogToClose) || _queued.Any(p => p.Key == dialogToClose))
            dialogToClose.Close();
    }

    public T Find<T>() where T : class, IView
    {
        return (T)Find(typeof(T));
    }

    public IView Find(Type type)
    {
        // The topmost open match wins. Otherwise the earliest queued match is returned, or null.
        return _open.LastOrDefault(type.IsInstanceOfType) ?? _queued.Select(p => p.Key).FirstOrDefault(type.IsInstanceOfType);
    }

    public void OnUguiMissClick(BlockerInputEventArgs eventData)
    {
        // Only the front dialog gets blocker clicks, and only if it implements
        // IBlockerInputHandler.
        var handler = Current as IBlockerInputHandler;
        if (handler != null)
            handler.OnInput(eventData);
    }

    private void Open(IView dialog)
    {
        _open.Add(dialog);
        dialog.Component.gameObject.SetActive(true);
        if (OnOpenGuiMediator != null)
            OnOpenGuiMediator(this, dialog);
    }

    private void OnClosed(IView dialog)
    {
        // The close event fires only for dialogs that were open, not for queued ones closed before
        // they were shown.
        bool wasOpen = _open.Remove(dialog);
        _queued.RemoveAll(p => p.Key == dialog);
        // The handler is removed before the view is destroyed, so the destroyed view no longer
        // calls back here.
        dialog.ClearCloseHandler();
        if (wasOpen && OnCloseGuiMediator != null)
            OnCloseGuiMediator(this, dialog);
        _gui.DestroyView(dialog);
        // The next queued dialog is promoted only when nothing is left open. Example: A open, B
        // and C queued; closing A opens B and runs its callback, while C keeps waiting.
        if (Current == null && _queued.Count > 0)
        {
            var next = _queued[0];
            _queued.RemoveAt(0);
            Open(next.Key);
            next.Value();
        }
    }
}
