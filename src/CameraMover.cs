/*
 * Drives an orbit camera around a look point on the ground. Each frame it eases the current look
 * point, distance and view direction toward their "next" targets, then places the camera at
 * lookPoint - lookTo * distance and aims it at the point. Input comes through the InputManager
 * listener callbacks: OnInputStarted clears the buffers, OnInputCatched keeps the latest event per
 * touch id, and OnInputStoped picks a Mode from how many touches are active. Update then pans,
 * pinch-zooms and rotates, or tilts, and these handlers only change the targets. ArcMove hands
 * movement to ArcMover and SphereMover, and a trigger hides nearby objects until UndoArcMove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(Camera))]
[RequireComponent(typeof(SphereCollider))]
public partial class CameraMover : MonoBehaviour, IInputListener
{
    #region Constants
    /// <summary>
    /// Tolerance in degrees, used by CheckForTilt both for how far the two finger deltas may point
    /// apart and for how far the centre's motion may lean from vertical.
    /// </summary>
    private    const float ANGLE_ERROR = 15;
    public     const float MAX_LAG_TIMR_VALUE = 0.1f;        //Максимально допутимое лагание таймера
    private    const float TAP_POSITION_ERROR = 100;          //Максимально допустимое смещение в точке касания для определения double tap
    private    const float DOUBLE_TAP_TIME = 1.5f;           //Максимально допустимая задержка между нажатиями для определения double tap
    //Дистанция до края области, в котором камера начинает тянуться
    public     const float RollBackZone = 7;        		 
    //Дополнительная дистанция до края области, с которого начинает уменьшаться скорость движения камеры к целевой точке
    public     const float ADDITIONAL_RADIUS = 20;
    #endregion
    #region Editor properties
    //Перемещение камеры по дуге
    public     ArcMover mArchMover	= null;
    //Перемещение камеры по сфере
    public     SphereMover mSpereMover;		 
    //Максимально отдаление камеры
    public float mMaxDistance = 0;
    //Минамильное отдаление камеры
    public float mMinDistance = 0;
    //Скорость перемещения
    public float mMoveSpeed = 0;
    //Скорость перемещения к выбранному объекту
    public float mSelectMoveSpeed = 0;
    //Скорость зуммирования камерой
    public float mZoomSpeed = 0;
    //Коэффициент для перевода пикселей в дистанцию при зуммировании
    public float mZoomConst = 0;
    //Скорость вращения камеры
    public float mRotationSpeed = 0;
    //Скорость наклона камеры
    public float mTiltSpeed = 1;
    //Максимальный угол наклона камеры
    public float mMaxTiltAngle = 0;    
    //Минимальный угол наклона камеры
    public float mMinTiltAngle = 0;
    //Минимальное и максимальное значение угла обзора
    public float mMinFov = 45, mMaxFov = 45;
    //Уровень в глобальной сцене, на котором располагаются объекты
    public float mGroundLevel;
    #endregion
    #region Properties
    /// <summary>
    /// Set only by OnWorldBoundsChanged; x and y here are world x and z.
    /// </summary>
    public Vector2 CenterOfAvailableArea {get; private set;}
    /// <summary>
    /// Already includes ADDITIONAL_RADIUS, so it is larger than the bounds passed in.
    /// </summary>
    public float RadiusOfAvailableArea {get; private set;}
    public event Action<IInputListener> 					NoMoreNeedsToBePrime;
    #endregion
    #region DataMembers
    //данные, необходимые постоянно для работы камеры, будут обновляться при изменении флагов
    private float mCurrentSpeed;							//текущая скорость
    private float mDistance;								//Текущее расстояние до точки наблюдения
    /// <summary>
    /// Kept within mMinDistance..mMaxDistance by ZoomCamera and ZoomTo; UpdateMovementParams eases
    /// mDistance toward it.
    /// </summary>
    public float mNextDistance;        						//Целевая дистанция до точки наблюдения a.k.a. зум
    private Vector3 mLookTo;								//Текущий вектор направления взгляда
    private Vector3 mNextLookPoint;							//Позиция точки наблюдения
    private Vector3 mLookPoint;								//Позиция точки на грани
    private Vector3 mNextLookTo;							//Целевая позиция точки наблюдения
    private Mode mCurrentMode = Mode.No;					//Текущий режим
    /// <summary>
    /// Degrees of tilt per pixel, set in Start.
    /// </summary>
    private float mTiltPixelFactor = 0;						//Коэффициент для перевода количества пиксеьных сдвигов в угол наклона
    private bool mHasFocus = true; 							//Наличие фокуса
    /// <summary>
    /// These previous-frame samples are null when there is no history; SetPreviusParams resets
    /// every one it is not given.
    /// </summary>
    private Vector3? mMousePrevPos = null;					//Предыдущая позиция касания
    private string mPrevEventId = null;						//Предыдущий идентификатор входного события
    private Vector3? mMultiPrevCenter = null;				//Предыдущая центральная позиция при мульти событии
    private Vector3? mMultiPrevPos1 = null;					//Предыдущая первая позиция при мульти событии
    private Vector3? mMultiPrevPos2 = null;					//Предыдущая вторая позиция при мульти событии
    private float mTiltAngle = 0;							//Текущий угол наклона
    private float mDefaultAngle = 0;						//Угол наклона при повороте камеры на дефотный шаг
    private Vector3 mDefaultPosition;						//Дефолтная позиция точки на стене, на которую нуже камеру вернуть
    private Vector3 mDefaultLookTo;							//Дефолтный вектор наблюдения
    //Нивидимость объектов ближних к камере
    private bool mDisableNearestObjects = false;
    //Объекты, выключенные при Disable Nearest Objects
    private List<GameObject> mDisabledGameObjects = new List<GameObject>();
    //Объекты, которые не нужно выключать
    private List<int> mExceptItem = new List<int>();
    //Слушатель входных событий
    private InputProceesor mInputProcessor = new InputProceesor();
    //Последняя позиция даблтапа
    private Vector2 mLastTapPosition = Vector2.zero;
    //Время нажатия
    private float mLastTapTime = 0;
    //Количество нажатий
    private int mTapCounter = 0;
    /// <summary>
    /// Events still active in the current frame (End excluded), rebuilt in OnInputStoped and read
    /// by the Update* handlers.
    /// </summary>
    private List<InputManager.InputEvent> 					mInputEvents = new List<InputManager.InputEvent>();
    /// <summary>
    /// Keyed by event id, so only the last event of each touch within a frame survives.
    /// </summary>
    private Dictionary<string, InputManager.InputEvent> 	mTouchEvents = new Dictionary<string, InputManager.InputEvent>();
    /// <summary>
    /// Sliding means of the last 10 rotation and tilt steps, which smooth jittery two-finger input.
    /// </summary>
    private Average											mRotationAverage = new Average();
    private Average											mTiltAverage = new Average();
    /// <summary>
    /// Lets CheckForTilt run its test only once after each reset.
    /// </summary>
    private bool 											mShouldCheckTiltNextTime = false;
    #endregion
    #region Methods
    /// <summary>
    /// InputManager keeps listeners in descending priority, so any listener above -10 is offered
    /// events before this camera.
    /// </summary>
    public int Priority { 
        get {
            return -10;
        }
    }
    /// <summary>
    /// Returns the target point, not the eased point the camera is looking at now.
    /// </summary>
    public Vector3 LookPosition {
        get {
            return mNextLookPoint;
        }
    }
    /// <summary>
    /// Fires on the required SphereCollider. Objects are hidden only while ArcMove is active, never
    /// on the Island or GUI layers, and never when their instance id was passed to ArcMove.
    /// </summary>
    private void OnTriggerEnter(Collider _other)
    {
        if (!mDisableNearestObjects ||
            _other.gameObject.layer == LayerMask.NameToLayer("Island") ||
            _other.gameObject.layer == LayerMask.NameToLayer("GUI") ||
            mExceptItem.Contains(_other.gameObject.GetInstanceID()))
            return;

        _other.gameObject.SetActive(false);
        mDisabledGameObjects.Add(_other.gameObject);
    }
    /// <summary>
    /// SaveCurrentTransform must run first because the default fields copy what it fills in.
    /// Example: tilt limits 20..80 and a GUI height of 800 give 0.075 degrees per pixel.
    /// </summary>
    public void Start()
    {
        SaveCurrentTransform();
        mTiltPixelFactor = (mMaxTiltAngle - mMinTiltAngle) / GuiSystem.Height;
        mTiltAngle = transform.localEulerAngles.x;
        mDefaultLookTo = mLookTo;
        mDefaultAngle = mTiltAngle;
        mDefaultPosition = mNextLookPoint;
        mInputProcessor.OnTap += TapHandler;
    }
    void OnDestroy()
    {
        mInputProcessor.OnTap -= TapHandler;

    }
    /// <summary>
    /// Casts the camera's forward ray onto the ground plane built from mGroundLevel. It sets each
    /// current value and its target to the same value, so no easing happens until something changes
    /// a target.
    /// </summary>
    private void SaveCurrentTransform()
    {
        Ray ray = new Ray(transform.position, transform.forward);
        Plane p = new Plane(Vector3.up, mGroundLevel);
        p.Raycast(ray, out mDistance);
        mLookPoint = ray.GetPoint(mDistance);
        mLookTo = mLookPoint - transform.position;
        mLookTo.Normalize();
        mNextLookPoint = mLookPoint;
        mNextDistance = mDistance;
        mNextLookTo = mLookTo;
    }
    /// <summary>
    /// The speed set here drives the easing in UpdateMovementParams and MoveLookPoint. Callers that
    /// pass no speed, such as MoveCamera, reset it to mMoveSpeed.
    /// </summary>
    public void MoveTo(Vector3 _toPoint, float? _speed = null)
    {
        mCurrentSpeed = _speed.HasValue ? _speed.Value : mMoveSpeed;
        mNextLookPoint = _toPoint;
    }
    public void MoveAround(Vector2 _delta)
    {
        // The Vector2 becomes a Vector4 with w = 0, so only the camera's rotation is applied and
        // the delta stays a direction.
        Vector3 move = transform.localToWorldMatrix * _delta;
        mSpereMover.Move(move);
    }
    /// <summary>
    /// While in DelegeteControll, UpdateByMode returns true and Update skips its own easing. The
    /// finish handler is swapped so SphereMover is set up when the arc ends.
    /// </summary>
    public void ArcMove(Transform _target, Vector3 _center, params int[] _exceptGameObjectsId)
    {
        mDisableNearestObjects = true;
        mExceptItem = new List<int>(_exceptGameObjectsId);
        if (mArchMover.MoveToTargetAround(_target, _center))
        {
            mCurrentMode = Mode.DelegeteControll;
            mArchMover.OnFinishMove -= HandleOnFinishMove;
            mArchMover.OnFinishMove += HandleOnFinishMoveToArc;
        }
    }
   
    void HandleOnFinishMoveToArc (ArcMover _source)
    {
        // Unsubscribes itself, so it runs once per arc move.
        _source.OnFinishMove -= HandleOnFinishMoveToArc;
        mSpereMover.Init(_source.Ceneter, mRotationSpeed, mMinTiltAngle, mMaxTiltAngle);
    }
    /// <summary>
    /// Reverses ArcMove: it stops hiding, shows again every hidden object, releases SphereMover,
    /// and arcs back. HandleOnFinishMove then returns the mode to No.
    /// </summary>
    public void UndoArcMove()
    {
		try
		{
	        mDisableNearestObjects = false;
	        mExceptItem.Clear();
	        if (mSpereMover != null)
			{
	            mSpereMover.Uninit();
			}
	        foreach (var item in mDisabledGameObjects)
	        {
	            item.SetActive(true);
	        }
	        mDisabledGameObjects.Clear();
	        if (mArchMover.MoveBackAround())
	        {
	            mCurrentMode = Mode.DelegeteControll;
	            mArchMover.OnFinishMove -= HandleOnFinishMoveToArc;
	            mArchMover.OnFinishMove += HandleOnFinishMove;
	        }
		}
		catch (Exception)
		{
		}
    }
    public void Tilt(float _angle)
    {
        // Only the clamped part is applied. Example: at 30 with limits 20..80, a call with -15
        // gives 20, so the view turns by 10 degrees.
        float new_angle = Mathf.Clamp(mTiltAngle + _angle, mMinTiltAngle, mMaxTiltAngle);
        // Removes the vertical part of the look direction; the cross product with up gives the
        // horizontal axis the view pitches around.
        Vector3 axis = Vector3.Cross(Vector3.Scale(mNextLookTo, Vector3.right + Vector3.forward), Vector3.up);
        mNextLookTo = Quaternion.AngleAxis(mTiltAngle - new_angle, axis) * mNextLookTo;
        mTiltAngle = new_angle;
    }
    /// <summary>
    /// Centres on the object's footprint by adding half its width and height along x and z. A
    /// missing definition size counts as 0, which falls back to the corner.
    /// </summary>
    public void MoveTo(IMapObjectView _view)
    {
        if (_view.GameInstance == null)
        {
            MoveTo(_view.Model.Position + new Vector3(_view.Model.Definition.Width.GetValueOrDefault() / 2f, 0, _view.Model.Definition.Height.GetValueOrDefault() / 2f), mSelectMoveSpeed);
        }
        else
        {
            var rect = _view.GetGridBounds();
            MoveTo(_view.Position + new Vector3(rect.Width / 2f, 0, rect.Height / 2f), mSelectMoveSpeed);
        }
    }
    public void ZoomTo(float _zoomDistance)
    {
        mNextDistance = Mathf.Clamp(_zoomDistance, mMinDistance, mMaxDistance);
    }
    /// <summary>
    /// Tilt runs first so mTiltAngle returns to its default. The direction is then replaced
    /// outright by the saved default vector.
    /// </summary>
    public void MoveToDefaultPosition()
    {
        MoveTo(mDefaultPosition);
        Tilt(mDefaultAngle - mTiltAngle);
        mNextLookTo = mDefaultLookTo;
    }
    #endregion
    #region Private methods
    /// <summary>
    /// Returning to No lets input drive the camera again.
    /// </summary>
    private void HandleOnFinishMove(ArcMover _source)
    {
        _source.OnFinishMove -= HandleOnFinishMove;
        mCurrentMode = Mode.No;
    }
    //Перемещает камеру 
    private void MoveCamera(Vector3 _diff)
    {
        // Goes through MoveTo without a speed, so panning always eases at mMoveSpeed.
        MoveTo(mNextLookPoint + _diff);
    }
    //Обработка зума камеры
    private void ZoomCamera(float _distance)
    {
        mNextDistance += _distance;
        if (mNextDistance < mMinDistance)
        {
            mNextDistance = mMinDistance;
        }
        if (mNextDistance > mMaxDistance)
        {
            mNextDistance = mMaxDistance;
        }
    }
    //Обработка вращения камеры
    private void RotateCamera(float _angle)
    {
        // Yaw around world up; the tilt is kept because the angle to the horizontal does not
        // change.
        mNextLookTo = Quaternion.AngleAxis(_angle, Vector3.up) * mNextLookTo;
    }
    /// <summary>
    /// The step goes into the rotation average but is applied as given, not as the mean.
    /// </summary>
    public void StepRotate(float _rotation, float _tiltAngle)
    {
        mRotationAverage.Add(_rotation);
        RotateCamera(_rotation);
        Tilt(_tiltAngle);
    }
    /// <summary>
    /// Shows again the hidden objects that have left the camera sphere. The closest point on the
    /// camera collider's bounds is measured against the sphere radius, and the object must also not
    /// contain that point. Destroyed entries are dropped. Entries are collected first because
    /// mDisabledGameObjects cannot change while it is being enumerated.
    /// </summary>
    private void DisableNearestObjects()
    {
        LinkedList<GameObject> toEnable = new LinkedList<GameObject>();
        foreach (GameObject obj in mDisabledGameObjects)
        {
            if (obj != null)
            {
                SphereCollider col = collider as SphereCollider;
                Vector3 closestPoint = collider.ClosestPointOnBounds(obj.transform.position);
                Vector3 distVec = closestPoint - transform.position - col.center;
                
                if (distVec.sqrMagnitude > col.radius * col.radius)//объект не в радиусе видимости,но за границей камеры, его надо удалить
                {
                    if (!obj.collider.bounds.Contains(closestPoint))//добавляем,если только он за выделением 
                    {
                        toEnable.AddLast(obj);
                    }
                }
            }
            else
            {
                toEnable.AddLast(obj);
            }
        }
        foreach (GameObject obj in toEnable)
        {
            if (obj != null)
            {
                obj.SetActive(true);
            }
            mDisabledGameObjects.Remove(obj);
        }
    }
    /// <summary>
    /// Every argument defaults to null. A single-touch call therefore clears the two-finger
    /// history, so the next pinch starts fresh.
    /// </summary>
    private void SetPreviusParams(Vector3? _mousePrevPos = null, string _prevEventId = null, Vector3? _mousePos1 = null, Vector3? _mousePos2 = null, Vector3? _mouseCenter = null)
    {
        mMousePrevPos = _mousePrevPos;
        mPrevEventId = _prevEventId;
        mMultiPrevPos1 = _mousePos1;
        mMultiPrevPos2 = _mousePos2;
        mMultiPrevCenter = _mouseCenter;
    }
    private void UpdateSingleEvent()
    {
        var mousePrevPos = mMousePrevPos;
        var prevEventId = mPrevEventId;
        var mousePos = new Vector3(mInputEvents[0].CurrentPosition.x, mInputEvents[0].CurrentPosition.y);
        var inputEvent = mInputEvents[0];

        if (inputEvent.CurrentType == InputManager.InputEvent.Type.Scroll)
        {
            // A positive scroll lowers the target distance (zooms in), scaled by the GUI's YRate.
            ZoomCamera(-inputEvent.ScrollDelta / GUIManager.I.YRate);
        }else if (inputEvent.CurrentType == InputManager.InputEvent.Type.Move)
        {
            var touchCollision = GetGroundCollision(mousePos);
            // Only compared with the previous sample when it came from the same event id, so a new
            // touch does not jump the view.
            var prevTouchCollision = (prevEventId == inputEvent.CurrentEventId) ? GetGroundCollision(mousePrevPos) : null;

            if (touchCollision.HasValue && prevTouchCollision.HasValue)
            {
                // Previous hit minus current hit moves the look point against the finger, which
                // keeps the ground under the finger.
                var diff = prevTouchCollision.Value - touchCollision.Value;
                MoveCamera(diff);
            }
        }

        SetPreviusParams(_mousePrevPos: mousePos, _prevEventId: inputEvent.CurrentEventId);
        mRotationAverage.Clear(); mTiltAverage.Clear();
    }
    private void UpdateMultiEvent()
    {
        var inputEvent1 = mInputEvents[0];
        var inputEvent2 = mInputEvents[1];
        var mousePos1 = new Vector3(inputEvent1.CurrentPosition.x, inputEvent1.CurrentPosition.y);
        var mousePos2 = new Vector3(inputEvent2.CurrentPosition.x, inputEvent2.CurrentPosition.y);
        // Midpoint of the two touches, used for panning and tilt.
        var mouseCenter = mousePos1 + (mousePos2 - mousePos1) / 2;

        var tilt = CheckForTilt(mousePos1, mousePos2, mouseCenter);
        if (tilt)
        {
            // Once tilt is detected the mode stays Tilt, because OnInputStoped does not replace
            // Tilt while two touches remain.
            Tilt(CalculateTiltAngle(mouseCenter));
            mCurrentMode = Mode.Tilt;
        }
        if (mMultiPrevCenter != null && !tilt)//выделили - перемещаем камеру
        {
            var prevTouchCollision = GetGroundCollision(mouseCenter);
            var touchCollision = GetGroundCollision(mMultiPrevCenter);
            if (touchCollision.HasValue && prevTouchCollision.HasValue)
            {
                // Previous centre hit minus current centre hit, the same sense as single-finger
                // panning.
                var diff = touchCollision.Value - prevTouchCollision.Value;
                MoveCamera(diff);
            }
        }
        if (mMultiPrevPos2.HasValue && mMultiPrevPos1.HasValue && !tilt)//изменился угол - вращаем и зумим камеру
        {
            var dVector = mMultiPrevPos2.Value - mMultiPrevPos1.Value;
            var dVector2 = mousePos2 - mousePos1;
            // Pinch in pixels becomes distance. Example: fingers go from 200 to 300 px apart with
            // mZoomConst 50 on a 1000 px screen, giving -5, so the camera moves closer.
            float distance = mZoomConst * (dVector.magnitude - dVector2.magnitude) / Screen.height;
            ZoomCamera(distance);
            //вращение камеры
            float rotationAngle = Vector3.Angle(dVector, dVector2);
            var rotationDirection = (Vector3.Cross(dVector, dVector2).z > 0) ? 1 : -1;

            mRotationAverage.Add(rotationAngle * rotationDirection);
            RotateCamera(mRotationAverage.Value);
        }
        SetPreviusParams(_mousePos1: mousePos1, _mousePos2: mousePos2, _mouseCenter: mouseCenter);
    }
    /// <summary>
    /// Tilt-only update. It relies on mMultiPrevCenter, which UpdateMultiEvent always sets before
    /// Tilt mode begins, and it keeps only the centre as history.
    /// </summary>
    private void UpdateTilt()
    {
        var inputEvent1 = mInputEvents[0];
        var inputEvent2 = mInputEvents[1];
        var mousePos1 = new Vector3(inputEvent1.CurrentPosition.x, inputEvent1.CurrentPosition.y);
        var mousePos2 = new Vector3(inputEvent2.CurrentPosition.x, inputEvent2.CurrentPosition.y);
        var mouseCenter = mousePos1 + (mousePos2 - mousePos1) / 2;
        Tilt(CalculateTiltAngle(mouseCenter));
        SetPreviusParams(_mouseCenter: mouseCenter);
    }
    /// <summary>
    /// Returns true only in DelegeteControll, and Update then skips its own movement. The No and
    /// DoubleTap modes drop all history and averages.
    /// </summary>
    private bool UpdateByMode()
    {
        switch (mCurrentMode)
        {
            case Mode.SingleEvent:
                UpdateSingleEvent();
                break;
            case Mode.MultiEvent:
                UpdateMultiEvent();
                break;
            case Mode.Tilt:
                UpdateTilt();
                break;
            default:
                SetPreviusParams();
                mRotationAverage.Clear(); mTiltAverage.Clear();
                if (mCurrentMode == Mode.DelegeteControll)
				{
					return true;
				}
                break;
        }
        return false;
    }
    /// <summary>
    /// Pulls the look point back toward the area. The target lies on the ray from the centre
    /// through the look point, RollBackZone inside the radius; for example, with a radius of 100 it
    /// sits 93 from the centre. The ray centre takes the look point's height, so the motion stays
    /// horizontal.
    /// </summary>
    private void MoveLookPoint()
    {
        var areaCenter = new Vector3(CenterOfAvailableArea.x, 0, CenterOfAvailableArea.y);
        areaCenter.y = mLookPoint.y;
        var ray = new Ray(origin: areaCenter, direction: mLookPoint - areaCenter);
        MoveTo(Vector3.Lerp(mLookPoint, ray.GetPoint(RadiusOfAvailableArea - RollBackZone), Time.deltaTime * mCurrentSpeed));
    }
    private void UpdateMovementParams()
    {
        if (mLookPoint != mNextLookPoint) {
            // Eases by deltaTime * speed each frame and snaps once within 0.001 squared so the
            // comparison can end.
            mLookPoint = Vector3.Lerp(mLookPoint, mNextLookPoint, Time.deltaTime * mCurrentSpeed);
            if ((mLookPoint - mNextLookPoint).sqrMagnitude <= 0.001) {
                mLookPoint = mNextLookPoint;
            }
        }
        mDistance = Mathf.Lerp(mDistance, mNextDistance, Time.deltaTime * mZoomSpeed);
        if (Math.Abs(mDistance - mNextDistance) <= 0.001) {
            mDistance = mNextDistance;
        }
        // Maps the current distance onto the FOV range; with the default 45/45 the FOV stays
        // fixed.
        var currentFov = Mathf.Lerp(mMinFov, mMaxFov, (mDistance - mMinDistance) / (mMaxDistance - mMinDistance));
        if (camera.fieldOfView != currentFov) {
            camera.fieldOfView = currentFov;
        }
        mLookTo = Vector3.Lerp(mLookTo, mNextLookTo, Time.deltaTime * mRotationSpeed);

        // The camera sits mDistance back along the look direction from the look point.
        transform.position = mLookPoint - mLookTo * mDistance;
        transform.LookAt(mLookPoint);
    }
    private void Update()
	{
        if (mDisableNearestObjects)
		{
            DisableNearestObjects();
		}
        // Easing is skipped during delegated control and on frames longer than 0.1 s, so a hitch
        // moves nothing instead of taking one large step.
        if (UpdateByMode() || Time.deltaTime > MAX_LAG_TIMR_VALUE)
		{
			return;
		}
		UpdateMovementParams();
        // The pull-back starts only when the look point is more than RollBackZone outside the
        // radius.
        bool needRestorePos = DeltaIsGreaterThenRollback(mLookPoint) && !PointIsInAvailableArea(mLookPoint);
        if (needRestorePos) {
            MoveLookPoint();
        }
    }
    #region IInputListener
    /// <summary>
    /// InputManager calls this before the first event this listener sees in a frame.
    /// </summary>
    public void OnInputStarted()
    {
        mInputEvents.Clear();
        mTouchEvents.Clear();
    }
    /// <summary>
    /// Returns true for every event, so listeners below this one never receive them. In
    /// DelegeteControll events are claimed but not stored, so the next OnInputStoped finds none and
    /// sets the mode to No.
    /// </summary>
    public bool OnInputCatched(InputManager.InputEvent _event)
    {
        //Activate delegetecontroll
        if (mCurrentMode == Mode.DelegeteControll) {
            return true;
        }
        mTouchEvents[_event.CurrentEventId] = _event;
        return true;
    }



    /// <summary>
    /// The first tap arms the counter. A second tap within 1.5 s and within 100 * YRate pixels
    /// returns the view to its default; otherwise it becomes the new first tap. Example: with YRate
    /// 1, taps 80 px and 0.5 s apart count as a double tap.
    /// </summary>
    void TapHandler(InputProceesor _source, InputProceesor.Args _args)
    {
        if (mTapCounter == 1)
        {
            float tapError = TAP_POSITION_ERROR * GUIManager.I.YRate;
            if (_args.LastTapTime - mLastTapTime > DOUBLE_TAP_TIME || (_args.LastTapPosition - mLastTapPosition).sqrMagnitude > tapError * tapError )
            {
                mLastTapTime = _args.LastTapTime;
                mLastTapPosition = _args.LastTapPosition;
            }
            else //Double tap
            {
                MoveToDefaultPosition();
                mTapCounter = 0;
            }
        }
        else
        {
            mTapCounter = 1;
            mLastTapTime = _args.LastTapTime;
            mLastTapPosition = _args.LastTapPosition;
        }
    }
    /// <summary>
    /// Taps are fed to mInputProcessor only when exactly one touch is active. End events do not
    /// count toward the mode.
    /// </summary>
    public void OnInputStoped()
    {
        var events = mTouchEvents.Values.ToArray();
        if (events.Length == 1)
        {
            mInputProcessor.OnInput(events[0]);
        }
        foreach (var pair in events)
        {
            if (pair.CurrentType != InputManager.InputEvent.Type.End)
                mInputEvents.Add(pair);
        }
        if (mInputEvents.Count == 1)
        {
            mCurrentMode = Mode.SingleEvent;
        }
        else if (mInputEvents.Count == 2)
        {
            if (mCurrentMode != Mode.Tilt)
            {
                mCurrentMode = Mode.MultiEvent;
            }
        }
        else
        {
            mCurrentMode = Mode.No;
        }
    }
    private float CalculateTiltAngle(Vector3 _mouseCenter)
    {
        // The centre's vertical pixel motion is negated and scaled into degrees. Example: moving
        // up 40 px with a factor of 0.075 and speed 1 gives -3 before averaging.
        var mouseDiff = -(_mouseCenter - mMultiPrevCenter.Value) * mTiltPixelFactor * mTiltSpeed;
        mTiltAverage.Add(mouseDiff.y);
        return mTiltAverage.Value;
    }
    /// <summary>
    /// Runs only on the first frame with full history after a reset or a motionless frame. It
    /// reports tilt when both fingers move within 15 degrees of each other and the centre moves
    /// within 15 degrees of screen vertical.
    /// </summary>
    private bool CheckForTilt(Vector3 _mousePos1, Vector3 _mousePos2, Vector3 _mouseCenter)
    {
        if (mMultiPrevCenter == null || mMultiPrevPos1 == null || mMultiPrevPos2 == null || _mouseCenter == mMultiPrevCenter) {
            mShouldCheckTiltNextTime = true;
            return false;
        }
        if (!mShouldCheckTiltNextTime) {
            return false;
        }
        mShouldCheckTiltNextTime = false;
        var startVector = _mousePos1 - mMultiPrevPos1.Value;
        var endVector = _mousePos2 - mMultiPrevPos2.Value;
        var gradMouseCenterVects = Vector3.Angle(_mouseCenter - mMultiPrevCenter.Value, Vector3.up);
        var isHorizontalMove = Mathf.Abs(Vector3.Angle(startVector, endVector)) < ANGLE_ERROR;
        var isVerticalMove = gradMouseCenterVects < ANGLE_ERROR || Mathf.Abs(gradMouseCenterVects - 180) < ANGLE_ERROR;
        var tilt = isHorizontalMove && isVerticalMove;
        return tilt;
    }
    /// <summary>
    /// Casts through Camera.main and returns the first hit in the result array whose layer is
    /// Ground. It returns null when there is no position or no Ground hit.
    /// </summary>
    private Vector3? GetGroundCollision(Vector3? _pos)
    {
        if (!_pos.HasValue) {
            return null;
        }
        var cameraRay = Camera.main.ScreenPointToRay(_pos.Value);
        var rayHits = Physics.RaycastAll(cameraRay);
        foreach (var hit in rayHits)
        {
            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Ground")) {
                return hit.point;
            }

        }
        return null;
    }
    #endregion
    /// <summary>
    /// Example: bounds with radius 80 are stored as 100.
    /// </summary>
    public void OnWorldBoundsChanged(Vector2 _newCenterOfAvailableArea, float _newRadiusOfAvailableArea)
    {
        RadiusOfAvailableArea = _newRadiusOfAvailableArea + ADDITIONAL_RADIUS;
        CenterOfAvailableArea = _newCenterOfAvailableArea;
    }
    private bool PointIsInAvailableArea(Vector3 _point)
    {
        return Vector2.SqrMagnitude(new Vector2(_point.x, _point.z) - CenterOfAvailableArea) <=
            RadiusOfAvailableArea * RadiusOfAvailableArea;
    }
    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(new Vector3(CenterOfAvailableArea.x, 0, CenterOfAvailableArea.y), RadiusOfAvailableArea);
    }
    private bool DeltaIsGreaterThenRollback(Vector3 _point)
    {
        // Example: centre at the origin, radius 100, point 110 away: 10 > 7, so the pull-back
        // starts.
        return Vector2.Distance(new Vector2(_point.x, _point.z), CenterOfAvailableArea) - RadiusOfAvailableArea > RollBackZone;
    }
/// <summary>
/// Mean of the last 10 values added; the oldest is dropped once the window is full, and the mean is
/// recomputed on each Add.
/// </summary>
private class Average
        {
            const int mMaxValues = 10;
            float mValue = 0;
            LinkedList<float> mValues = new LinkedList<float>();
            public void Clear() 
            {
                mValues.Clear();
                mValue = 0;
            }
            public void Add(float _value)
            {
                if (mValues.Count >= mMaxValues) {
                    mValues.RemoveFirst();
                }    
                mValues.AddLast(_value);
                RecountAverage();
            }
            private void RecountAverage()
            {
                var reverageValue = 0f;
                if (mValues.Count == 0) {
                    mValue = 0f;
                    return;            
                }
                foreach (var item in mValues)
                {
                    reverageValue += item;
                }
                reverageValue /= mValues.Count;
                mValue = reverageValue;
            }
            public float Value { get { return mValue; } }
        }
    public enum Mode
    {
        No,
        SingleEvent,
        MultiEvent,
        Tilt,
        DoubleTap,
        DelegeteControll,
    }
    #endregion
}
