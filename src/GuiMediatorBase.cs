/*
 * Base class for GUI mediators. It is a MonoBehaviour that reaches services through the
 * IServiceContainer handed in by SetContainer. It owns an event map for button handlers, a list of
 * running animations and tutorial registrations under its PrefabName. Update first finishes a
 * one-frame hide after SkipFirstCycle, then runs at most one queued action, then steps the
 * animations. Dispose runs its teardown only once and is also called from OnDestroy. Subclasses
 * hook in through OnCreate, OnDispose, Close and the focus callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class GuiMediatorBase : MonoBehaviour, IDisposable
{
    public abstract ViewType ViewType { get; }

    [HideInInspector]
    public GuiMediatorBase Next;
    /// <summary>
    /// Unity does not serialize this field, so an instantiated prefab starts with it empty until
    /// the factory assigns it.
    /// </summary>
    [NonSerialized]
    public string PrefabName;

    protected IServiceContainer _container;

    /// <summary>
    /// These accessors resolve the service on every read and fail if SetContainer has not been
    /// called.
    /// </summary>
    protected IDataCenter mDataCenter
    {
        get
        {
            return _container.Use<IDataCenter>();
        }
    }

    protected ToolManager mToolManager
    {
        get
        {
            return _container.Use<ToolManager>();
        }
    }

    protected ToolManager ToolManager
    {
        get { return mToolManager; }
    }

    protected GameCamera mGameCamera
    {
        get
        {
            return _container.Use<GameCamera>();
        }
    }

    protected MapView mMapView
    {
        get
        {
            return _container.Use<MapView>();
        }
    }

    protected IQuestHintAction mQuestHintAction
    {
        get
        {
            return _container.Use<IQuestHintAction>();
        }
    }

    protected ISwitchRoomController mSwitchRoomController
    {
        get
        {
            return _container.Use<ISwitchRoomController>();
        }
    }

    protected TutorialObjectRegister mTutorialObjectRegister
    {
        get
        {
            // Unlike the other accessors, this one returns null when the container or GUI manager
            // is missing. The tutorial helpers below check for that null.
            if (_container != null && _container.Use<IGuiManager>() != null)
            {
                return _container.Use<IGuiManager>().TutorialObjectRegister;
            }
            return null;
        }
    }

    /// <summary>
    /// Every AddButtonAction mapping is held here, so ReleasOldEvents can remove all of them at
    /// once.
    /// </summary>
    protected EventMap mEvents = EventMapManager.Instance.CreateEventMap();

    public Action<GuiMediatorBase> CloseHandler { get; set; }

    public bool IsDisposed { get; private set; }

    private readonly List<DoubleAnimation> _animations = new List<DoubleAnimation>();

    protected List<DoubleAnimation> Animations
    {
        get { return _animations; }
    }
        
    public void Dispose()
    {
        if (IsDisposed)
        {
            return;
        }
        // The flag is set before teardown, so a second call during teardown or a later one returns
        // immediately.
        IsDisposed = true;
        if (_container != null)
        {
            // This runs only when a container was set. For a mediator that is not an IView, the
            // argument passed is null.
            this.Use<IScenarioService>().OnViewDestroyed(this as IView);
        }
        OnDispose();
        _animations.Clear();
    }

    protected DoubleAnimation RegisterAnimation(double duration, double from = 0, double to = 0,
        EasingMode mode = EasingMode.EaseOut, Action onComplete = null, Action<DoubleAnimation, double, double, double> onValueChanged = null)
    {
        var animation = new DoubleAnimation(from, to, duration, mode, onComplete, onValueChanged);
        Animations.Add(animation);
        return animation;
    }

    public void SkipFirstCycle()
    {
        // The mediator stays hidden for one frame. The next Update shows it again and returns
        // early, which skips that frame's queued action and animation step.
        Disabler.SetActive(this, false);
        _isSkipFirstCycle = true;
    }

    public virtual void OnFocuse()
    {
    }


    public virtual void OnBlur()
    {
    }

    public virtual void Update()
    {
        if (_isSkipFirstCycle)
        {
            _isSkipFirstCycle = false;
            Disabler.SetActive(this, true);
            return;
        }

        // Only one pending action is kept. It is cleared after it runs, so an action assigned
        // while it runs is dropped.
        if (mActionsForNextTick != null)
        {
            mActionsForNextTick();
            mActionsForNextTick = null;
        }

        // Finished animations are removed before the step. The loop walks a copy, so callbacks
        // that add animations or clear the list do not break the iteration.
        _animations.RemoveAll(x => x.IsComplete);

        foreach (var animation in _animations.ToArray())
        {
            animation.Update(Time.deltaTime);
        }
    }

    public void SetContainer(IServiceContainer container)
    {
        _container = container;
    }

    private bool _isSkipFirstCycle;

    public virtual void SwitchRoomCompleted()
    {
    }

    protected void RegisterTutorialObject(string key, GameObject go)
    {
        if (mTutorialObjectRegister != null)
        {
            mTutorialObjectRegister.RegisterObject(PrefabName, key, go);
        }
    }

    protected void UnregisterTutorialObject(string key)
    {
        if (mTutorialObjectRegister != null)
        {
            mTutorialObjectRegister.UnregisterObject(PrefabName, key);
        }
    }

    public virtual void Close()
    {
        if (CloseHandler != null)
        {
            CloseHandler(this);
        }
        // Animations are cleared after the handler runs, even if the mediator stays alive.
        _animations.Clear();
    }

    public virtual void OnCreate()
    {
        if (IsDisposed)
        {
            // Overrides that skip calling this base lose the check against reusing a disposed
            // mediator.
            throw new InvalidOperationException("Who want to re use disposed object?");
        }
    }

    protected Registrator CreateRegistrator()
    {
        return new Registrator(mTutorialObjectRegister, PrefabName);
    }

    /// <summary>
    /// Registers tutorial objects under the mediator's prefab name, with keys built from a format
    /// pattern that AddToKeyPrefix can nest. Starting from "{0}", AddToKeyPrefix("list_{0}") turns
    /// the pattern into "list_{0}", so RegisterObject("3") then uses the key "list_3".
    /// </summary>
    public class Registrator
    {
        private readonly string mPrfix;
        private readonly TutorialObjectRegister mRegister;
        private string mKeyPrefix = "{0}";

        /// <summary>
        /// register may be null, and then every call does nothing.
        /// </summary>
        public Registrator(TutorialObjectRegister register, string prfix)
        {
            this.mRegister = register;
            this.mPrfix = prfix;
        }

        public void RegisterObject(string id, GameObject go)
        {
            if (mRegister != null)
                mRegister.RegisterObject(mPrfix, string.Format(mKeyPrefix, id), go);
        }

        public void Unregister(string id)
        {
            if (mRegister != null)
                mRegister.UnregisterObject(mPrfix, string.Format(mKeyPrefix, id));
        }

        public void AddToKeyPrefix(string subPrefix)
        {
            // If subPrefix has no {0}, the pattern becomes fixed and later ids no longer change
            // the key.
            mKeyPrefix = string.Format(mKeyPrefix, subPrefix);
        }
    }

    protected virtual void OnDispose()
    {
        // Overrides must call this base, or the coroutine stop, tutorial unregistration and event
        // unmapping are skipped.
        ReleasOldEvents();
    }

    protected virtual void ReleasOldEvents()
    {
        StopAllCoroutines();
        if (mTutorialObjectRegister != null)
        {
            // This removes every tutorial object registered under this PrefabName, including those
            // added through a Registrator.
            mTutorialObjectRegister.UnregisterObjects(PrefabName);
        }
        mEvents.UnmapAll();
    }

    protected void OnDestroy()
    {
        // Destroying the object through Unity alone still runs the cleanup. After DestroyGui, this
        // second call is a no-op.
        Dispose();
    }

    public void AddButtonAction(UIButton button, EventDelegate.Callback callback)
    {
        mEvents.Map(button.onClick, callback);
    }

    public void AddButtonAction(LabeledButton button, EventDelegate.Callback callback)
    {
        mEvents.Map(button.Button.onClick, callback);
    }

    protected T Use<T>() where T : class, IViewService
    {
        return _container.Use<T>();
    }

    protected System.Action mActionsForNextTick;

}
