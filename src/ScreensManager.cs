// GUI framework: the screens, each shown over the one before (which is
// hidden until it is back on top); permanent screens stay under them all.
using System;
using System.Collections.Generic;
using System.Linq;

public class ScreensManager : IScreensManager
{
    private readonly GuiManager _gui;
    /// <summary>
    /// Holds the non-permanent screens in the order shown. The last one is Current and is the only
    /// one kept active.
    /// </summary>
    private readonly List<IView> _stack = new List<IView>();
    /// <summary>
    /// Permanent screens are never hidden or reshown by the stack logic, and CloseAll does not
    /// close them.
    /// </summary>
    private readonly List<IView> _permanent = new List<IView>();

    public ScreensManager(GuiManager gui)
    {
        _gui = gui;
    }

    public event Action<IGuiMediatorManager, IView> OnOpenGuiMediator;
    public event Action<IGuiMediatorManager, IView> OnCloseGuiMediator;

    public IView Current
    {
        get { return _stack.Count > 0 ? _stack[_stack.Count - 1] : null; }
    }

    public T ShowScreen<T>(bool permanent = false) where T : class, IView
    {
        var screen = _gui.Build<T>(_gui.Root(ViewType.Screen), null, null);
        // Every screen's close goes through OnClosed, which removes the screen from both lists and
        // destroys it.
        screen.CloseHandler += OnClosed;
        if (permanent)
            _permanent.Add(screen);
        else
        {
            // Hiding the previous top keeps a single stack screen visible. That screen is
            // reactivated when the one over it closes.
            if (Current != null)
                Current.Component.gameObject.SetActive(false);
            _stack.Add(screen);
        }
        if (OnOpenGuiMediator != null)
            OnOpenGuiMediator(this, screen);
        return screen;
    }

    public void CloseAll()
    {
        // Screens close from the top down over a copy, because OnClosed removes each one from
        // _stack.
        foreach (var screen in _stack.AsEnumerable().Reverse().ToList())
            screen.Close();
    }

    public void CloseCurrent()
    {
        if (Current != null)
            Current.Close();
    }

    public T FindExisting<T>() where T : class, IView
    {
        // The permanent list follows the stack, so with LastOrDefault a permanent match wins over
        // a stacked one.
        return _stack.Concat(_permanent).OfType<T>().LastOrDefault();
    }

    /// <summary>Closes the screens over the first one shown.</summary>
    public void ShowMainScreen()
    {
        // Each Close removes the top through OnClosed. The loop ends when only the first screen is
        // left, and that screen is reactivated.
        while (_stack.Count > 1)
            Current.Close();
    }

    public void OnUguiMissClick(BlockerInputEventArgs eventData)
    {
        var handler = Current as IBlockerInputHandler;
        if (handler != null)
            handler.OnInput(eventData);
    }

    private void OnClosed(IView screen)
    {
        // Current is read before removal. Only closing the top screen reveals the one under it;
        // closing a hidden screen lower down changes nothing visible.
        bool wasCurrent = screen == Current;
        _stack.Remove(screen);
        _permanent.Remove(screen);
        screen.ClearCloseHandler();
        if (OnCloseGuiMediator != null)
            OnCloseGuiMediator(this, screen);
        _gui.DestroyView(screen);
        if (wasCurrent && Current != null)
            Current.Component.gameObject.SetActive(true);
    }
}
