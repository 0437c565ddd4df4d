/*
 * Declares access to the game's view input handlers for clicks, for drags and for everything
 * except drags, plus an input listener.
 */
using UnityEngine;

public interface IViewInput : IViewService {
    GameInput.ClickViewInputHandler ClickHandler { get; }
    GameInput.DragViewInputHandler DragHandler { get; }
    GameInput.ExceptDragViewInputHandler ExceptDragHanler { get; }
    GameInput.IInputListener Listener { get; }
}
