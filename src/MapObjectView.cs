/*
 * Places and animates the scene object of a map building from its model. The footprint corner in
 * TargetModelPosition, a quarter-turn rotation and a size together give the view's world position
 * through CalcViewCenter and CalcViewPosition. The size comes from the definition, or from the
 * upgrade definition once an upgrade has started or the upgrade view is shown. Model events for
 * coordinates, rotation and upgrade start feed SetPosition, the rotation fields and a view
 * rebuild. RotateTo registers a per-frame Update that turns the object until StopRotate snaps it
 * and raises RotationCompleted, and LoadUpgradeView and UnloadUpgradeView swap between the current
 * object and the upgrade prefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// View for IMapObject
/// </summary>
public partial class MapObjectView : ObjectView, IGameCameraMover
{
    /// <summary>
    /// Turn speed in degrees per second, so a quarter turn takes 0.25 s; Update also adds or
    /// subtracts this value as a full circle when it picks the shorter way round.
    /// </summary>
    const float ROTATION_SPEED = 360.0f;
    protected MapObjectModel mModel; 
    protected Clickable mClickable;
    /// <summary>
    /// Counted in quarter turns: the view's yaw is this value times 90 degrees, and odd values swap
    /// the footprint's width and depth.
    /// </summary>
    protected int mRotation; // placed rotation

    /// <summary>
    /// True from LoadUpgradeView until UnloadUpgradeView or ResetUpgradeViewLoaded; while set,
    /// GetSize returns the upgrade size and Initialized reports false.
    /// </summary>
    protected bool mInUpgradeViewState;
    /// <summary>
    /// Set when an upgrade prefab request goes out and cleared when its callback completes the
    /// swap; a callback that finds it false does nothing.
    /// </summary>
    protected bool mUpgradeViewLoadStarted;

    /// <summary>
    /// Show load_done event when view is initialized
    /// </summary>
    private bool mSendOnPrefabLoad;

    /// <summary>
    /// Rotation start flag
    /// </summary>
    private bool rotating;

    /// <summary>
    /// Yaw the view shows now; during an animated turn it lags mRotation and is read back from the
    /// transform each frame.
    /// </summary>
    private Quaternion currentRotation;

    /// <summary>
    /// Subscribes to the model's coordinate, rotation and upgrade events; Destroy removes the same
    /// three handlers.
    /// </summary>
    public MapObjectView(MapObjectModel model, IServiceContainer container) : base(model, container)
    {
        if (model == null) throw new System.ArgumentNullException("model");
        
        mModel = model;
        mRotation = mModel.Rotation;

        currentRotation = Quaternion.Euler(0, mRotation * 90, 0);

        TargetModelPosition = mModel.Position;
        mModel.OnCoordsChanged += OnCoordsChangedHandler;
        mModel.OnRotationChanged += OnRotationChangedHandler;
        mModel.OnUpgradeStarted += OnUpgradeStartedHandler;
    }

    /// <summary>
    /// Event for rotation stop
    /// </summary>
    public event Action<IMapObjectView> RotationCompleted;

    public override void Destroy()
    {
        // Stops any running turn first so Update leaves the per-frame provider; that call can
        // still raise RotationCompleted before the event is cleared below.
        if (rotating) StopRotate();
        RotationCompleted = null;
        mModel.OnCoordsChanged -= OnCoordsChangedHandler;
        mModel.OnRotationChanged -= OnRotationChangedHandler;
        mModel.OnUpgradeStarted -= OnUpgradeStartedHandler;

        base.Destroy();
        mClickable = null;
    }

    public virtual void ShowScreen() {}
    
    public new MapObjectModel Model
    {
        get { return mModel; }
    }

    /// <summary>
    /// Top left corner position depending od model size and rotation
    /// </summary>
    public Vector3 Position
    {
        get { return CalcViewPosition(); }
    }

    public int Rotation
    {
        get { return mRotation; }
    }

    public override string StatePrefabId
    {
        get
        {
            string stateUri = Model.Definition.ViewStates[Model.ViewStateId].Uri;
            // A non-zero upgrade start date replaces the view state's prefab with the upgrade
            // prefab, which is what makes CreateGameView load the upgrade model once an upgrade
            // starts.
            if (Model.UpgradeStartDate != 0) stateUri = Model.Definition.UpgradePrefab;
            return stateUri;
        }
    }

    /// <summary>
    /// Shows a stretched loading placeholder while a prefab loads; returns at once if a preview
    /// already exists.
    /// </summary>
    protected override void CreatePreview()
    {
        if (PreviewObject != null) return;

        GameObject loadingPrefab = ResourceStorage.Instance.Get<GameObject>("Loading_Object");
        
        PreviewObject = CreateGameViewFromPrefab(loadingPrefab);
        GetScripts(PreviewObject);

        // The upgrade size applies in the upgrade view state or once an upgrade has started;
        // otherwise the normal definition size is used.
        var size = mInUpgradeViewState ? 
            GetUpgradedSize() : 
            mModel.UpgradeStartDate == 0 ? 
            GetNormalSize() : 
            GetUpgradedSize();

        var position = CalcViewPosition();
        // Height follows the larger of width and depth, e.g. a 3 by 1 footprint gets a scale of
        // (3, 3, 1).
        PreviewObject.transform.localScale = new Vector3(size.x, Math.Max(size.x, size.z), size.z);
        PreviewObject.transform.position = position;
    }

    /// <summary>
    /// Reports not initialized while the upgrade view is shown, so InitWithModel queues its
    /// callbacks until that state is left and a load-done event fires.
    /// </summary>
    public override bool Initialized
    {
        get
        {
            return base.Initialized && !mInUpgradeViewState;
        }
    }
    
    /// <summary>
    /// On the local map, adds a progress bar at the effect point while an upgrade timer is running,
    /// after the base class has reconciled the state effects.
    /// </summary>
    protected override void CreateGameViewEffects()
    {
        base.CreateGameViewEffects();

        if (SocialManager.Instance.MapState == MapSocialState.LOCAL_MAP)
        {
            // draw progress bar
            MapObjectModel model = mModel;
            if (model.UpgradeExpiresDate > model.UpgradeStartDate && model.UpgradeStartDate != 0)
            {
                DateTime date = DateTime.Now;
                double localTime = TimeProvider.Instance.GetTime();
                // Turns the model timestamps into local wall-clock dates, treating them as
                // milliseconds on the TimeProvider clock as the AddMilliseconds calls do.
                DateTime startDate = date.AddMilliseconds(-(localTime - model.UpgradeStartDate));
                DateTime endDate = date.AddMilliseconds(-(localTime - model.UpgradeExpiresDate));

                // Elapsed and remaining milliseconds: with clock 10000, start 4000 and expiry
                // 16000, both come to 6000; the bar is only created while time remains.
                double progressSpeed = (date - startDate).TotalMilliseconds; // in milliseconds
                double timerRemain = (endDate - date).TotalMilliseconds;
                if (timerRemain > 0)
                {
                    UnityEngine.Object barprefab = ResourceStorage.Instance.Get<UnityEngine.Object>("ProgressBarEffect");
                    if (barprefab == null)  throw new Exception("No prefab \"ProgressBarEffect\" in storage");
                
                    GameObject barObject = UnityEngine.Object.Instantiate(barprefab, EffectPoint.position, Quaternion.identity) as GameObject;
                    ViewStateEffectManager barEffectManager = barObject.GetComponent<ViewStateEffectManager>();
                    _viewEffects.Add("ProgressBarEffect", barEffectManager);
                    barObject.transform.parent = EffectPoint;
                    barObject.transform.localPosition = Vector3.zero;
                    barEffectManager.EnableEffect(progressSpeed, timerRemain);
                }
            }
        }
    }

    protected override GameObject CreateGameViewFromPrefab(UnityEngine.Object prefab)
    {
        if (prefab == null) throw new System.ArgumentNullException("prefab");
        
        Vector3 location = CalcViewPosition();

        // Creates the object through the container's Instantiator in the gameObjects group,
        // already at the footprint position and turned by the placed rotation.
        GameObject result = _container.Use<Instantiator>().Instantiate(
            "gameObjects",
            prefab,
            location,
            Quaternion.Euler(0, Rotation * 90, 0)
        );

        if (result == null) throw new Exception("Can't create a game object from prefab \"" + prefab.name + "\"");
        
        // The animation manager of the newest instance is kept for effect triggers; it is null
        // when the prefab has none.
        _effectManager = result.GetComponent<EffectAnimationManager>();
        return result;
    }

    protected virtual void ClickHandler(GameInput.InputEvent _event)
    {
        Click(new MouseProxyEvent("click", this, _event));
    }

    protected virtual void ReleaseHandler(GameInput.InputEvent _event)
    {
        Release(new MouseProxyEvent("release", this, _event));
    }

    protected void OnCoordsChangedHandler(MapObjectModelEvent _event)
    {
        SetPosition(((MapObjectModel)_event.Model).Position);
    }

    /// <summary>
    /// Updates only the stored rotation and the displayed yaw; unlike SetRotation it neither shifts
    /// the pivot nor touches the transform.
    /// </summary>
    protected void OnRotationChangedHandler(MapObjectModelEvent _event)
    {
        int rotation = ((MapObjectModel)_event.Model).Rotation;
        mRotation = rotation;
        currentRotation = Quaternion.Euler(0, mRotation * 90, 0);
    }

    /// <summary>
    /// Waits until the view is initialized, then drops the previous object and reloads, which picks
    /// up the upgrade prefab from StatePrefabId.
    /// </summary>
    protected void OnUpgradeStartedHandler(MapObjectModelEvent _event)
    {
        InitWithModel(() =>
            {
                DestroyTemp();
                TryRecreateView();
            }
        );
    }

    /// <summary>
    /// Top left angle position depending on model size and rotation.
    /// Gets only from model!
    /// </summary>
    public Vector3 TargetModelPosition
    {
        get; protected set;
    }

    /// <summary>
    /// Changes the top left position.
    /// </summary>
    /// <param name="pos">Top left position</param>
    public void SetPosition(Vector3 pos)
    {
        // An unchanged position skips the transform update.
        if (TargetModelPosition == pos)
        {
            return;
        }

        TargetModelPosition = pos;
        UpdateViewPosition();
    }

    /// <summary>
    /// Sets current rotation immediatly.
    /// </summary>
    /// <param name="rotation"></param>
    public void SetRotation(int rotation)
    {
        // The pivot must be translated with the old rotation before mRotation is overwritten. The
        // transform is written directly, so a current view must exist; StopRotate checks this
        // before calling.
        TargetModelPosition = TranslatePivot(TargetModelPosition, mRotation, rotation);

        mRotation = rotation;
        currentRotation = Quaternion.Euler(0, Rotation * 90, 0);
        CurrentView.transform.rotation = currentRotation;
        UpdateViewPosition();
    }

    /// <summary>
    /// Calcs position for view wich depends from top left position of building and rotation. Changes CurrentView.transform.position.
    /// </summary>
    private void UpdateViewPosition()
    {
        // Preview and real object get the same location, so the placeholder sits where the final
        // model will appear.
        Vector3 viewLocation = CalcViewPosition();

        if (CurrentView)
        {
            CurrentView.transform.position = viewLocation;
        }
        if (PreviewObject)
        {
            PreviewObject.transform.position = viewLocation;
        }
    }

    /// <summary>
    /// Rotates object view to another rotation.
    /// </summary>
    /// <param name="rotation"></param>
    public void RotateTo(int rotation)
    {
        // A turn to the rotation already set does nothing and raises no RotationCompleted.
        if (mRotation == rotation)
        {
            return;
        }

        // The target changes at once, so a call during a running turn simply retargets the
        // animation that is already registered.
        TargetModelPosition = TranslatePivot(TargetModelPosition, mRotation, rotation);

        mRotation = rotation;
        // The first step runs immediately, then Update is added to the per-frame provider; the
        // flag keeps it from being added twice.
        if (!rotating)
        {
            Update();
            UpdateEventProvider.Add(Update);
            rotating = true;
        }

        return;
    }

    /// <summary>
    /// Translates rectangel top left angle from one pivot to another.
    /// Since rectangles are not square, pivot of it depends on rotation.
    /// </summary>
    /// <returns></returns>
    private Vector3 TranslatePivot(Vector3 modelPosition, int oldRotation, int newRotation)
    {
        // A non-square footprint keeps its place only if the corner shifts when width and depth
        // swap; the whole-unit difference between them drives the shift.
        Vector3 size = GetSize();
        int diff = Mathf.RoundToInt(size.x - size.z);

        // Only an odd step between rotations swaps the axes; e.g. a 3 by 1 building going from
        // rotation 0 to 1 gets diff 2 and offset (1, 0, -1), added because the new rotation is
        // odd.
        if (Mathf.Abs(oldRotation - newRotation) % 2 == 1 && diff != 0)
        {
            bool positive = newRotation % 2 == 1;

            Vector3 offset = new Vector3(diff / 2, 0f, -diff / 2);

            if (positive) 
            {
                return modelPosition + offset;
            }
            else
            {
                return modelPosition - offset;
            }
        }
        return modelPosition;
    }

    /// <summary>
    /// Partly update method. Changes current view rotation.
    /// </summary>
    private void Update()
    {
        // A missing view ends the turn at once, which also raises RotationCompleted.
        if (CurrentView == null || CurrentView.transform == null)
        {
            StopRotate();
            return;
        }

        // Target angle
        float rotationDegrees = Rotation * 90;
        float currentDegrees = currentRotation.eulerAngles.y;

        // Get nearest path to target
        if (Math.Abs(currentDegrees - rotationDegrees) > 180)
        {
            // Shifts the current angle by a full circle when the gap exceeds 180 degrees: going
            // from 270 toward 0 it becomes -90, so the turn goes forward 90 degrees instead of
            // back 270.
            currentDegrees = currentDegrees > rotationDegrees ?
                currentDegrees - ROTATION_SPEED :
                currentDegrees + ROTATION_SPEED;
        }
        
        int sign = (rotationDegrees - currentDegrees) >= 0 ? 1 : -1;
        
        // This frame's step scales with frame time and is signed toward the target.
        float rotationShift = sign * ROTATION_SPEED * Time.deltaTime;

        Vector3 rotationCenter = CalcViewCenter();

        // True when the remaining gap is no larger than this frame's step; the step is then cut to
        // the exact remainder so the turn ends on the target without overshooting.
        bool finalAnimation = sign * (rotationDegrees - currentDegrees) <= sign * rotationShift;

        if (finalAnimation)
        {
            rotationShift = rotationDegrees - currentDegrees;
        }
        
        // Turning about the footprint center keeps the building in place instead of swinging it
        // around its corner.
        CurrentView.transform.RotateAround(rotationCenter, CurrentView.transform.up.normalized, rotationShift);

        // Reading the yaw back from the transform keeps the next frame's start angle in step with
        // what is shown.
        currentRotation = CurrentView.transform.localRotation;

        if (finalAnimation)
        {
            StopRotate();
        }
    }

    /// <summary>
    /// Unregisters the frame callback, snaps the view to the exact target rotation and position,
    /// then notifies listeners.
    /// </summary>
    private void StopRotate()
    {
        UpdateEventProvider.Remove(Update);
        rotating = false;
        
        // mRotation already equals Rotation here, so SetRotation leaves the pivot unchanged and
        // only corrects the transform.
        if (CurrentView != null) 
            SetRotation(Rotation);
        if (RotationCompleted != null) 
            RotationCompleted(this);
    }

    /// <summary>
    /// Gets center position of all model, not top left angle. Takes current rotation and size of building.
    /// </summary>
    /// <returns></returns>
    public Vector3 CalcViewCenter()
    {
        // Odd rotations swap which half size goes on x and z; a 3 by 1 building at rotation 1 has
        // its center at the corner plus (0.5, 0, 1.5).
        Vector3 size = GetSize();
        if (mRotation % 2 == 0)
        {
            return TargetModelPosition + new Vector3((float)size.x / 2, 0f, (float)size.z / 2);
        }
        
        return TargetModelPosition + new Vector3((float)size.z / 2, 0f, (float)size.x / 2);
    }

    /// <summary>
    /// Gets top left angle from center position, since TargetModelPosition referes to top right angle. 
    /// Takes current rotation and size of building.
    /// </summary>
    /// <returns></returns>
    private Vector3 CalcViewPosition()
    {
        Vector3 size = GetSize();
        Vector3 visualCenter = CalcViewCenter();
        Vector3 offset = new Vector3(-size.x / 2, 0, -size.z / 2);
        // Rotates the unturned corner offset by the displayed yaw, so the object's origin lands
        // where the turned footprint needs it: at rotation 0 this is the corner itself, and for a
        // 3 by 1 building at rotation 1 it is the corner plus (0, 0, 3).
        Vector3 realPos = visualCenter + currentRotation * offset;
        return realPos;
    }

    /// <summary>
    /// Gets position of the effect point
    /// </summary>
    /// <returns>world position, or null when there is no effect point</returns>
    public Vector3? GetEffectPointPosition()
    {
        // Null when the current preview or game view has no EffectPoint child.
        var effectPoint = EffectPoint;
        return effectPoint != null ? effectPoint.transform.position : (Vector3?) null;
    }

    /// <summary>
    /// Gets the grid of building on which it stays.
    /// </summary>
    /// <returns>Map rectangle</returns>
    public MapRect GetGridBounds()
    {
        MapRect result = new MapRect();
        
        Vector3 size = GetSize();
        
        // Odd rotations swap width and height, so a 3 by 1 building at rotation 1 covers 1 by 3
        // cells; X and Y come from the corner's x and z.
        bool isReverted = Rotation % 2 == 1;
        
        int width = Mathf.RoundToInt(isReverted? size.z: size.x);
        int height = Mathf.RoundToInt(isReverted? size.x: size.z);
        
        result.X = Mathf.RoundToInt(TargetModelPosition.x);
        result.Y = Mathf.RoundToInt(TargetModelPosition.z);
        result.Width = width;
        result.Height = height;
        
        return result;
    }

    /// <summary>
    /// Loads upgrade view to allow configure possition for buidling 
    /// </summary>
    /// <param name="onLoadDone">Callback when GameView is loaded</param>
    public void LoadUpgradeView(Action onLoadDone)
    {
        // Saving started params
        MapRect startSize = GetGridBounds();
        // startSize was measured before the flag below, so it still has the current size unless an
        // upgrade has already started; after the flag, GetGridBounds gives the upgrade size and
        // Initialized reports false.
        _viewInitialized = false;
        mInUpgradeViewState = true;
        
        // Setting upgrade size
        var upgradeSize = GetGridBounds();
        
        // The placeholder takes the upgrade size and lifts the current object out of sight.
        CreatePreview();
        
        // Half the growth, truncated, keeps the larger footprint centered: going from 2 by 2 to 4
        // by 4 moves the corner by -1 on each axis.
        int offsetX = (int)((upgradeSize.Width - startSize.Width) / 2.0f);
        int offsetY = (int)((upgradeSize.Height - startSize.Height) / 2.0f);
        if (offsetX != 0 || offsetY != 0)
        {
            // Only TargetModelPosition and the shown object move; the model's own coordinates are
            // not changed here.
            TargetModelPosition = new Vector3(startSize.X - offsetX, 0.0f,
                                         startSize.Y - offsetY);
            
            CurrentView.transform.position = CalcViewPosition();
        }
        
        Transform gameViewEffectPoint = CurrentView.transform.Find("EffectPoint");
        string upgradedViewId = mModel.Definition.UpgradePrefab;
        mUpgradeViewLoadStarted = true;

        GetGameViewPrefab(upgradedViewId, _prefab =>
        {
            if (!mUpgradeViewLoadStarted) return;
            
            // If the upgrade state was left before the prefab arrived, nothing is swapped; waiters
            // are notified only when PrepareForUpgrade asked for it.
            if (!mInUpgradeViewState)
            {
                if (mSendOnPrefabLoad)
                {
                    SendLoadDoneEvent(this);
                    mSendOnPrefabLoad = false;
                }
                return;
            }
            
            // The upgrade object becomes the game view and the old one stays in _tempGameObject,
            // where UnloadUpgradeView can restore it from.
            SetGameInstance(CreateGameViewFromPrefab(_prefab));
            _viewInitialized = true;
            DestroyPreview();

            // Moving effect point to new gameView
            var newGameViewEffectPoint = GameView.transform.Find("EffectPoint");
            if (gameViewEffectPoint != null && newGameViewEffectPoint != null)
            {
                var childsCount = gameViewEffectPoint.childCount;
                // Iterates backwards because reparenting removes each child from the old effect
                // point.
                for (int i = childsCount - 1; i >= 0; i--)
                {
                    var childItem = gameViewEffectPoint.GetChild(i);
                    childItem.position = newGameViewEffectPoint.transform.position;
                    childItem.parent = newGameViewEffectPoint.transform;
                }
            }
            
            SendLoadDoneEvent(this);
            onLoadDone();
            
            mUpgradeViewLoadStarted = false;
        });
    }

    /// <summary>
    /// Asks a pending upgrade view load to send the load-done event even if the upgrade state is
    /// left before the prefab arrives.
    /// </summary>
    public void PrepareForUpgrade()
    {
        mSendOnPrefabLoad = true;
        return;
    }

    /// <summary>
    /// Unloads Upgrade view
    /// </summary>
    public virtual void UnloadUpgradeView()
    {
        // When the upgrade prefab finished loading, the original object waits in _tempGameObject;
        // otherwise it is still the game view, only lifted out of sight by the preview.
        mInUpgradeViewState = false;
        GameObject prepearedObject = _viewInitialized ? 
            _tempGameObject : 
            _gameObject;
        
        // Effect children go back from the shown object's EffectPoint to the restored one's; both
        // objects must have one.
        Transform newObjectPoint = GameView.transform.Find("EffectPoint");
        Transform oldObjectPoint = prepearedObject.transform.Find("EffectPoint");
        for (int i = newObjectPoint.childCount - 1; i >= 0; i--)
        {
            var childItem = newObjectPoint.GetChild(i);
            childItem.position = oldObjectPoint.transform.position;
            childItem.parent = oldObjectPoint.transform;
        }
        
        if (_viewInitialized)
        {
            _tempGameObject = null;
            SetGameInstance(prepearedObject);
        }
        else
        {
            // Brings the original back to ground height after the preview lifted it.
            RecoverHiddenView();
        }
        
        _viewInitialized = true;
        DestroyPreview();
        DestroyTemp();
        SendLoadDoneEvent(this);
    }

    /// <summary>
    /// Gets the normal size from map object definition
    /// </summary>
    /// <returns></returns>
    private Vector3 GetNormalSize()
    {
        // Missing definition values count as 0.
        int width = mModel.Definition.Width.GetValueOrDefault();
        int height = mModel.Definition.Height.GetValueOrDefault();
        return new Vector3(width, 1, height);
    }

    /// <summary>
    /// Gets the upgraded size from map object definition
    /// </summary>
    /// <returns></returns>
    private Vector3 GetUpgradedSize()
    {
        int width = mModel.Definition.UpgradeTypeDef.Width.GetValueOrDefault();
        int height = mModel.Definition.UpgradeTypeDef.Height.GetValueOrDefault();
        return new Vector3(width, 1, height);
    }
    
    /// <summary>
    /// Gets the  size of building.
    /// </summary>
    /// <returns></returns>
    public Vector3 GetSize()
    {
        // Every position, bounds and pivot calculation goes through here, so starting an upgrade
        // changes all of them at once.
        return mModel.UpgradeStartDate != 0 || mInUpgradeViewState ?
                GetUpgradedSize():
                GetNormalSize();
    }

    /// <summary>
    /// Moves click and release handlers from the previously bound Clickable to the first one in obj
    /// or its children; a null obj or one without a Clickable leaves none bound.
    /// </summary>
    protected override void GetScripts(GameObject obj)
    {
        if (mClickable != null)
        {
            mClickable.OnClick -= ClickHandler;
            mClickable.OnRelease -= ReleaseHandler;
        }
        
        if (obj == null) return;
        
        mClickable = obj.GetComponentInChildren<Clickable>();
        
        if (mClickable == null)  return;
        
        HintManager.Instance.BindHint(this);
        
        // Removing before adding keeps a handler from being attached twice when the same Clickable
        // is bound again.
        mClickable.OnClick -= ClickHandler;
        mClickable.OnClick += ClickHandler;
        mClickable.OnRelease -= ReleaseHandler;
        mClickable.OnRelease += ReleaseHandler;
    }
    
    /// <summary>
    /// Effects with their own Clickable forward clicks like the building does; only the effect root
    /// is searched, not its children.
    /// </summary>
    public override GameObject CreateEffect(string effectId)
    {
        GameObject gameObj = base.CreateEffect(effectId);
        if (gameObj == null) return null;

        Clickable click = gameObj.GetComponent<Clickable>();
        if (click != null)
        {
            click.OnClick -= ClickHandler;
            click.OnClick += ClickHandler;
            click.OnRelease -= ReleaseHandler;
            click.OnRelease += ReleaseHandler;
        }
        
        return gameObj;
    }
    
    /// <summary>
    /// Leaves the upgrade state without touching any objects and fires waiting load-done callbacks
    /// if a view is loaded.
    /// </summary>
    public void ResetUpgradeViewLoaded()
    {
        mInUpgradeViewState = false;
        if (_viewInitialized)
        {
            SendLoadDoneEvent(this);
        }
        return;
    }

    public virtual Clickable Clickable
    {
        get { return mClickable; }
    }

    public bool IsUpgradedSizeSame()
    {
        var def = mModel.Definition;
        
        if (!def.Upgradable || def.UpgradeTypeDef == null)
            return false; 
        
        // Nullable comparison, so two absent values count as equal; false is returned when the
        // building is not upgradable or has no upgrade definition.
        return def.UpgradeTypeDef.Width == def.Width && 
               def.UpgradeTypeDef.Height == def.Height;
    }

    /// <summary>
    /// Passing false leaves the highlight as it is.
    /// </summary>
    public virtual void SetTutorHighlight(bool enabled)
    {
        if (mClickable == null) return;
        if (enabled) mClickable.EnableTutorHighlight();
        return;
    }

    public void SwitchIslandTexture()
    {
        if (this.Clickable == null)
            return;
        var center = GetGridBounds();
        // The raycast starts from height 100 above the footprint's center.
        Vector3 point = new Vector3(
            center.X + center.Width/2.0f, 100f,
            center.Y + center.Height/2.0f
        );
        this.Clickable.TrySetIslandTextureByRaycast(point);
    }

    public void MoveCamera(IGameCamera gameCamera)
    {
        Vector3 position = Vector3.zero;
        // Before a game view exists, the center comes from the model position and the unrotated
        // definition size; afterwards from CalcViewCenter, which accounts for rotation and upgrade
        // size.
        if (GameView == null)
        {
            MapObjectDefinition def = Model.Definition;
            position = Model.Position + new Vector3((float) def.Width.GetValueOrDefault() / 2, 0, (float) def.Height.GetValueOrDefault() / 2);
        }
        else
        {
            position = CalcViewCenter();
        }

        gameCamera.MoveTo(position, 5);
    }
}
