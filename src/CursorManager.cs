using System;
using System.Collections.Generic;
using UnityEngine;
public class CursorManager : ServiceBase, ICursorManager {
    private CursorWidget cursorWidget;

    /// <summary>
    /// Sprite names for each cursor. SetCursor indexes this directly, so an enum value missing here
    /// throws KeyNotFoundException.
    /// </summary>
    private Dictionary<Cursors, string> mCursors = new Dictionary<Cursors, string> {
            { Cursors.Default, "cur" },
            { Cursors.Coin, "cur_coin" },
            { Cursors.Dig, "cur_dig" },
            { Cursors.Eat, "cur_eat" },
            { Cursors.Egg, "cur_egg" },
            { Cursors.Move, "cur_move" },
            { Cursors.Selection, "cur_selection" },
            { Cursors.Shovel, "cur_shovel" },
            { Cursors.Turn, "cur_turn" },
            { Cursors.Watch, "cur_watch" }
        };

    /// <summary>
    /// Keyed by the tool manager's MappedToolName. Both "move" and "web_move" give Move, and both
    /// "sell" and "web_sell" give Coin.
    /// </summary>
    private Dictionary<string, Cursors> _toolCursors = new Dictionary<string, Cursors> {
        { "move", Cursors.Move },
        { "web_move", Cursors.Move },
        { "rotate", Cursors.Turn },
        { "web_sell", Cursors.Coin },
        { "sell", Cursors.Coin },
        { "click", Cursors.Default }
    };
    /// <summary>
    /// Clickable component to cursor and model. Entries are written only by AddCursorOnObject and
    /// removed by UnbindObject or RemoveCursorOnObject.
    /// </summary>
    private readonly Dictionary<Component, CursorObjectData> mCursoredObjects =
        new Dictionary<Component, CursorObjectData>();
    /// <summary>
    /// Resolved from the container on every access rather than cached.
    /// </summary>
    private IToolManager mTools { get { return Use<IToolManager>(); } }
    public void Init() {
        // Each handler is detached before it is attached, so calling Init twice does not
        // double-subscribe.
        mTools.OnToolSwitched -= ToolSwitchedHandler;
        Use<IGuiManager>().Dialog.OnOpenGuiMediator -= OpenGUIHandler;
        Use<IGuiManager>().Dialog.OnCloseGuiMediator -= CloseGUIHandler;
        Use<IObjectTracker>().OnObjectsOver -= UpdateCursorOnObject;

        mTools.OnToolSwitched += ToolSwitchedHandler;
        Use<IGuiManager>().Dialog.OnOpenGuiMediator += OpenGUIHandler;
        Use<IGuiManager>().Dialog.OnCloseGuiMediator += CloseGUIHandler;

        var tmpPref = Resources.Load<GameObject>("Content/Prefabs/GUI/web#Cursor");
        var tmp = NGUITools.AddChild(Use<IGuiManager>().Camera3d, tmpPref);
        cursorWidget = tmp.GetComponent<CursorWidget>();
        // Runs Awake and Start on the sprite's GameObject right after instantiation.
        cursorWidget.Cursor.SendMessage("Awake");
        cursorWidget.Cursor.SendMessage("Start");

        // Attached only once cursorWidget is assigned, since UpdateCursorOnObject ends in
        // SetCursor, which uses the widget.
        Use<IObjectTracker>().OnObjectsOver += UpdateCursorOnObject;
    }
    public void Reset() {
        mTools.OnToolSwitched -= ToolSwitchedHandler;
        Use<IGuiManager>().Dialog.OnOpenGuiMediator -= OpenGUIHandler;
        Use<IGuiManager>().Dialog.OnCloseGuiMediator -= CloseGUIHandler;
        if (cursorWidget != null) {
            UnityEngine.Object.Destroy(cursorWidget.gameObject);
        }
        Use<IObjectTracker>().OnObjectsOver -= UpdateCursorOnObject;
    }
    /// <summary>
    /// The first matching view type wins. Any other view gets Watch only if some state has a
    /// positive Duration and is not marked CantSpeedUp; otherwise no entry is made and hovering it
    /// yields Default.
    /// </summary>
    public void BindObject(IMapObjectView _view) {
        if (_view is FarmMapObjectView) {
            AddCursorOnObject(_view.Clickable, Cursors.Eat, _view.Model);
        } else if (_view is NurseryMapObjectView) {
            AddCursorOnObject(_view.Clickable, Cursors.Egg, _view.Model);
        } else if (_view is BreedingPlaceMapObjectView) {
            AddCursorOnObject(_view.Clickable, Cursors.Selection, _view.Model);
        } else if (_view is ObstacleMapObjectView || _view is DragonObstacleMapObjectView) {
            AddCursorOnObject(_view.Clickable, Cursors.Shovel, _view.Model);
        } else if (_view is HabitatMapObjectView) {
            AddCursorOnObject(_view.Clickable, Cursors.Coin, _view.Model);
        } else {
            foreach (var state in _view.Model.Definition.States)
            {
                if(state.Duration > 0 && !state.CantSpeedUp)
                {
                    AddCursorOnObject(_view.Clickable, Cursors.Watch, _view.Model);
                    break;
                }
            }
        }
    }
    public void UnbindObject(IMapObjectView _view) {
        // The null check matters because Dictionary.ContainsKey throws on a null key.
        if (_view.Clickable != null && mCursoredObjects.ContainsKey(_view.Clickable)) {
            mCursoredObjects.Remove(_view.Clickable);
        }
    }
    private void AddCursorOnObject(Component _element, Cursors _cursor, IMapObjectModel _model) {
        // Rebinding with the same cursor keeps the existing entry; a different cursor replaces it.
        if (mCursoredObjects.ContainsKey(_element)) {
            if (mCursoredObjects[_element].Cursor == _cursor) {
                return;
            }
            RemoveCursorOnObject(_element);
        }
        mCursoredObjects[_element] = new CursorObjectData(_cursor, _model);
    }
    private void RemoveCursorOnObject(Component _element) {
        if (mCursoredObjects.ContainsKey(_element)) {
            mCursoredObjects.Remove(_element);
        }
    }
    void CloseGUIHandler(IGuiMediatorManager manager, IView mediator) {
        // The tool's cursor is restored only when no dialog is still current; otherwise the
        // Default set on open stays.
        if (GuiManager.I.Dialog.Current == null) {
            ToolSwitchedHandler(mTools, mTools.CurrentTool);
        }
    }
    void OpenGUIHandler(IGuiMediatorManager _manager, IView _mediator) {
        SetCursor(Cursors.Default);
    }
    /// <summary>
    /// Only the "click" tool reacts to hover. Components are scanned in the given order and the
    /// first bound one that decides wins: a dragon quest obstacle stops the scan at Default, a
    /// speed-up-able model gives Watch, and an active entry gives its own cursor. A bound but
    /// inactive entry lets the scan continue. For example, a habitat below MaxCash followed by a
    /// farm yields Eat.
    /// </summary>
    void UpdateCursorOnObject(IEnumerable<Component> components) {
        if (mTools.CurrentToolName != "click") {
            return;
        }
        var newCursor = Cursors.Default;

        foreach (var component in components) {
            if (mCursoredObjects.ContainsKey(component)) {
                var cursorData = mCursoredObjects[component];
                if (cursorData.Model is DragonQuestObstacleMapObjectModel) {
                    break;
                } else if (cursorData.CanSpeedUp) {
                    newCursor = Cursors.Watch;
                    break;
                } else if (cursorData.IsCursorActive) {
                    newCursor = cursorData.Cursor;
                    break;
                }
            }
        }
        SetCursor(newCursor);
    }
    /// <summary>
    /// Reads the tool name from the manager, not from _tool. A name absent from _toolCursors leaves
    /// the cursor unchanged.
    /// </summary>
    void ToolSwitchedHandler(IToolManager _manager, AToolBase _tool) {
        Cursors toolCursor;
        if(_toolCursors.TryGetValue(_manager.MappedToolName, out toolCursor)) {
            SetCursor(toolCursor);
        }
    }
    #region ICursorManager implementation

    public Cursors CurrentCursor { get; private set;}

    public void SetCursor(Cursors _cursorType) {
        // Skips the sprite swap and MakePixelPerfect when the type is unchanged.
        if(CurrentCursor == _cursorType) {
            return;
        }

        CurrentCursor = _cursorType;
        cursorWidget.SetCursor(mCursors[_cursorType]);
    }

    /// <summary>
    /// True only while a MoveTool or BuyTool has this exact view as its target.
    /// </summary>
    public bool IsMapObjectMoving(IMapObjectView _view) {
        var tool = mTools.CurrentTool as MoveTool;
        if (tool != null && tool.TargetView == _view) {
            return true;
        }

        var buyTool = mTools.CurrentTool as BuyTool;
        if (buyTool != null && buyTool.TargetView == _view) {
            return true;
        }

		return false;
	}

    public IMapObjectView GetMovingMapObject()
    {
		// The cast below relies on these three tool types deriving from AMapToolBase.
		if (mTools != null && (mTools.CurrentTool is MoveTool || mTools.CurrentTool is BuyTool || mTools.CurrentTool is UpgradeTool)) 
        {
			return (mTools.CurrentTool as AMapToolBase).TargetView;
		}
		return null;
	}
    #endregion
}
/// <summary>
/// Reports Default as the cursor and nothing as moving; every other member does nothing.
/// </summary>
public class DummyCursorManager : ICursorManager {
    #region IUseServiceContainer implementation

    public void SetContainer(IServiceContainer container) {
    }

    public void OnContainerSet() {
    }

    #endregion

    #region ITypeTag<string> implementation

    public bool IsDisposed {
        get {
            return false;
        }
    }

    #endregion

    #region ICursorManager implementation

    public void BindObject (IMapObjectView _view)
    {}
    public void UnbindObject (IMapObjectView _view)
    {}

    public Cursors CurrentCursor {
        get {
            return Cursors.Default;
        }
    }

    public void SetCursor (Cursors _cursorType)
    {}

    public bool IsMapObjectMoving(IMapObjectView _view) 
    { 
        return false; 
    }

    public IMapObjectView GetMovingMapObject() 
    {
        return null;
    }
    #endregion

    #region IServiceBase

    public void Init() {
    }

    #endregion

    #region IResettable implementation

    public void Reset() {
    }

    #endregion
}
/// <summary>
/// Pairs a bound cursor with the model it was bound for, so activity can be judged from live model
/// state on each hover.
/// </summary>
class CursorObjectData {
    public readonly Cursors Cursor;
    public readonly IMapObjectModel Model;

    public CursorObjectData(Cursors _cursor, IMapObjectModel _model) {
        Model = _model;
        Cursor = _cursor;
    }

    /// <summary>
    /// For habitat models, HabitatCheck decides regardless of the cursor. For a Watch cursor,
    /// CanSpeedUp decides. Any other cursor is always active.
    /// </summary>
    public bool IsCursorActive {
        get {
            if (Model is HabitatMapObjectModel) {
                return HabitatCheck();
            }

            if (Cursor == Cursors.Watch) {
                return CanSpeedUp;
            }

            return true;
        }
    }

    public bool CanSpeedUp{
        get {
            return Model!=null && Model.CanSpeedUpState();
        }
    }

    /// <summary>
    /// True once current money reaches MaxCash. For example, 50 of 100 is inactive and 100 of 100
    /// is active.
    /// </summary>
    bool HabitatCheck() {
        var model = Model as HabitatMapObjectModel;
        return model != null && !(model.GetCurrentMoney() < model.MaxCash);
    }
}
