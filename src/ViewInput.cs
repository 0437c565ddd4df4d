// Map view input: one input listener that gives a touch to the drag handler, else to the click handler (clicks leave out drags).
using System;
using System.Collections.Generic;
using GameInput;

public class ViewInput : IViewInput, GameInput.IInputListener, IDisposable
{
    public ViewInput()
    {
        // ClickHandler never receives input here; only Reset touches it.
        ClickHandler = new ClickViewInputHandler();
        DragHandler = new DragViewInputHandler();
        ExceptDragHanler = new ExceptDragViewInputHandler();
        Enabled = true;
    }

    public ClickViewInputHandler ClickHandler { get; private set; }
    public DragViewInputHandler DragHandler { get; private set; }
    public ExceptDragViewInputHandler ExceptDragHanler { get; private set; }

    public GameInput.IInputListener Listener
    {
        get { return this; }
    }

    public int Priority
    {
        // Reports the drag handler's priority as the priority of the whole listener.
        get { return DragHandler.Priority; }
    }

    /// <summary>
    /// Not checked inside this class; callers read it.
    /// </summary>
    public bool Enabled { get; set; }

    public bool IsDisposed { get; private set; }

    public void RegisterToolManger(IToolManager toolManager)
    {
        DragHandler.SetToolManager(toolManager);
    }

    public bool OnInputCatched(IEnumerable<GameInput.InputEvent> input)
    {
        // The drag handler sees input first; when it catches the input, the except-drag handler
        // does not see it. A disabled handler is skipped.
        if (DragHandler.Enabled && DragHandler.OnInputCatched(input))
            return true;
        return ExceptDragHanler.Enabled && ExceptDragHanler.OnInputCatched(input);
    }

    public void OnInputFinished()
    {
        // Both handlers are told that input has finished, whichever of them caught it.
        DragHandler.OnInputFinished();
        ExceptDragHanler.OnInputFinished();
    }

    public void Reset()
    {
        DragHandler.Reset();
        ExceptDragHanler.Reset();
        ClickHandler.Reset();
    }

    public void SetContainer(IServiceContainer container)
    {
    }

    public void OnContainerSet()
    {
    }

    public void Dispose()
    {
        // Resets all three handlers and disables the listener; calling Dispose again only repeats
        // this.
        Reset();
        Enabled = false;
        IsDisposed = true;
    }
}
