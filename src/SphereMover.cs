/*
 * Camera controller that orbits a center point on a sphere described by a radius, a tilt angle and
 * a rotate angle. Zoom and drag input and head tracking never move the camera directly: they only
 * change the target state mNextState. Each OnUpdate lerps the current state toward that target,
 * places the camera on the sphere, looks at the center and then reapplies mForwardDelta. Init runs
 * only from SetCenter, so both states and mForwardDelta keep their default values until SetCenter
 * is called.
 */
#region

using GameInput;

using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;

using UnityEngine;

using Object = UnityEngine.Object;

#endregion

[RequireComponent(typeof (Camera))]
public class SphereMover : CameraMover
{
    #region State

    /// <summary>
    /// Spherical camera pose; after construction its values change only through SetData, and Lerp
    /// builds new poses from two others.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    private struct State
    {
        public State(float _radius, float _tiltAngle, float _rotateAngle)
            : this()
        {
            Radius = _radius;
            TiltAngle = _tiltAngle;
            RotateAngle = _rotateAngle;
        }

        #region Properties

        public float Radius { get; private set; }
        public float RotateAngle { get; private set; }
        public float TiltAngle { get; private set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// A null argument leaves that component unchanged, so Rotate, Tilt and Zoom each overwrite
        /// only their own axis.
        /// </summary>
        public void SetData(float? _radius = null, float? _tiltAngle = null, float? _rotateAngle = null)
        {
            if (_radius != null)
            {
                Radius = (float) _radius;
            }

            if (_tiltAngle != null)
            {
                TiltAngle = (float) _tiltAngle;
            }

            if (_rotateAngle != null)
            {
                RotateAngle = (float) _rotateAngle;
            }
        }

        public override string ToString()
        {
            return String.Format("[State: Radius={0}, TiltAngle={1}, RotateAngle={2}]", Radius, TiltAngle, RotateAngle);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Mathf.Lerp clamps t to [0,1]; for example, radius 10 toward 20 with t 0.1 gives 11, so
        /// calling this every frame approaches the target ever more slowly instead of reaching it
        /// in a fixed time.
        /// </summary>
        public static State Lerp(State _from, State _to, float _t)
        {
            return new State(Mathf.Lerp(_from.Radius, _to.Radius, _t), Mathf.Lerp(_from.TiltAngle, _to.TiltAngle, _t),
                             Mathf.Lerp(_from.RotateAngle, _to.RotateAngle, _t));
        }

        #endregion
    }

    #endregion

    #region Constants

    private const float ERROR = 0.001f;
    public const string TYPE = "sphere";

    #endregion

    #region Static Fields

    /// <summary>
    /// Direction for tilt 0 and rotate 0; every camera offset is built by rotating this vector.
    /// </summary>
    private static readonly Vector3 SphereBase = Vector3.forward;

    #endregion

    #region Instance Fields

    [SerializeField] private Vector3 mCenter;

    private State mCurrentState;
    /// <summary>
    /// Rotation from the direction toward the center to the camera's facing at Init, reapplied
    /// every frame so that facing offset survives LookAt.
    /// </summary>
    private Quaternion mForwardDelta;
    private InputDetection mInputDetection;
    [SerializeField] private float mMaxDistance;
    [SerializeField] private float mMaxTiltAngle;
    [SerializeField] private float mMinDistance;
    [SerializeField] private float mMinTiltAngle;
    /// <summary>
    /// Target pose that input edits; mCurrentState follows it through Lerp.
    /// </summary>
    private State mNextState;

    [SerializeField] private float mSpeed = 1;

    #endregion

    #region Properties

    public override string Type
    {
        get { return TYPE; }
    }

    #endregion

    #region Methods

    protected override void OnAwake()
    {
        // The center starts at the camera's own position until SetCenter replaces it.
        mCenter = transform.position;

        mInputDetection = InputDetectionFactory.GetInputDetection();
    }

    protected override void OnUpdate()
    {
        // With mSpeed 1 at 60 fps, t is about 1/60, so each frame closes roughly that share of the
        // remaining gap.
        mCurrentState = State.Lerp(mCurrentState, mNextState, Time.deltaTime * mSpeed);

        Vector3 offset = SphereBase;
        // The negation puts a positive tilt above the center's horizontal plane, matching the
        // unsigned angle Init measures.
        offset = Quaternion.AngleAxis(-mCurrentState.TiltAngle, Vector3.right)*offset;
        offset = Quaternion.AngleAxis(mCurrentState.RotateAngle, Vector3.up)*offset;

        // The position is computed before head tracking runs, so head movement only changes
        // mNextState and shows up from the next frame.
        Vector3 newPosition = mCenter + offset*mCurrentState.Radius;
        if (PlayerPreferences.UseHeadTracking && HeadTrackingReceiver.lastEvent != null &&
            HeadTrackingReceiver.lastEvent.isTracking)
        {
            // Horizontal head movement since the last tracked frame becomes a rotate input.
            Rotate((mLastHeadPosition.x - HeadTrackingReceiver.lastEvent.x)*HEAD_MOVEMENT_SCALE);
            mLastHeadPosition.x = HeadTrackingReceiver.lastEvent.x;

            // Vertical changes of 0.009 or less are ignored and y is not stored, so slow drift
            // accumulates until it passes the threshold.
            if (Math.Abs(mLastHeadPosition.y - HeadTrackingReceiver.lastEvent.y) > 0.009f)
            {
                Tilt(-(mLastHeadPosition.y - HeadTrackingReceiver.lastEvent.y)*HEAD_MOVEMENT_SCALE);
                mLastHeadPosition.y = HeadTrackingReceiver.lastEvent.y;
            }
        }

        transform.position = newPosition;
        transform.LookAt(mCenter);

        // LookAt aims exactly at the center; the stored delta then turns the view by the same
        // offset it had at Init.
        transform.forward = mForwardDelta*transform.forward;
    }

    #endregion

    #region Public Methods and Operators

    public void SetCenter(Vector3 _center)
    {
        mCenter = _center;
        // Re-derives both states from the camera's current position relative to the new center.
        Init();
    }

    #endregion

    #region Methods

    protected override void OnReset()
    {
        mInputDetection.Reset();
    }

    /// <summary>
    /// If taps were detected and the tap and double-tap events match the count that
    /// InputTools.CountIs checks, the method returns false and applies no movement.
    /// </summary>
    protected override bool ProcessInput(IEnumerable<InputEvent> _input)
    {
        InputDetection.Movement movement = mInputDetection.Detect(_input);

        if (movement.HasDoubleTap || movement.HasTap)
        {
            // overlapping inputs, get rid of overlapping tap
            if (InputTools.CountIs(_input, InputTools.Count(InputTools.WithInputType(_input,
                                                                                     InputEvent.Type.Tap,
                                                                                     InputEvent.Type.DoubleTap))))
            {
                return false;
            }
        }

        // Each filter flag enables one axis on its own; a drag drives rotate with x and tilt with
        // y.
        if ((Filters & InputFilter.Zoom) == InputFilter.Zoom)
        {
            Zoom(movement.ZoomValue);
        }

        if ((Filters & InputFilter.Rotate) == InputFilter.Rotate)
        {
            Rotate(movement.DragValue.Delta.x);
        }

        if ((Filters & InputFilter.Tilt) == InputFilter.Tilt)
        {
            Tilt(movement.DragValue.Delta.y);
        }

        return true;
    }

    /// <summary>
    /// Splits the offset into radius, tilt and signed rotate; for example, offset (0,5,5) gives
    /// radius about 7.07, tilt 45 and rotate 0, and offset (-3,0,0) gives rotate -90 because x is
    /// negative.
    /// </summary>
    private void Init()
    {
        Vector3 offset = transform.position - mCenter;

        float newRadius = offset.magnitude;
        Vector3 projection = Vector3.Scale(offset, new Vector3(1, 0, 1));

        float tiltAngle = Vector3.Angle(projection, offset);
        float rotateAngle = Vector3.Angle(projection, SphereBase);

        if (projection.x < 0)
        {
            rotateAngle *= -1;
        }

        // The current state stays unclamped, so the camera starts where it is and glides into the
        // limits set on the target.
        mCurrentState = new State(newRadius, tiltAngle, rotateAngle);

        tiltAngle = Mathf.Clamp(tiltAngle, mMinTiltAngle, mMaxTiltAngle);
        newRadius = Mathf.Clamp(newRadius, mMinDistance, mMaxDistance);

        mNextState = new State(newRadius, tiltAngle, rotateAngle);
        mForwardDelta = Quaternion.FromToRotation(-offset, transform.forward);
    }

    public void Rotate(float _value)
    {
        if (_value == 0)
        {
            return;
        }

        // An input of 0.5 turns by 90 degrees; rotate is neither clamped nor wrapped, so Lerp
        // sweeps through every intermediate angle.
        float angle = _value*180;
        float? newRotation = mNextState.RotateAngle + angle;
        mNextState.SetData(null, null, newRotation);
    }

    public void Tilt(float _value)
    {
        if (_value == 0)
        {
            return;
        }

        float angle = GetDeltaFromInterval(mMinTiltAngle, mMaxTiltAngle, _value);
        float? newTilt = Mathf.Clamp(mNextState.TiltAngle + angle, mMinTiltAngle, mMaxTiltAngle);
        mNextState.SetData(null, newTilt);
    }

    public void Zoom(float _value)
    {
        if (_value == 0)
        {
            return;
        }

        float delta = GetDeltaFromInterval(mMinDistance, mMaxDistance, _value);

        // The delta is subtracted, so a positive delta shortens the radius; the result stays
        // within the distance limits.
        float? radius = Mathf.Clamp(mNextState.Radius - delta, mMinDistance, mMaxDistance);

        mNextState.SetData(radius);
    }

    #endregion
}
