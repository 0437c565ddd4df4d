// The camera mover's members for the sphere mover: the mover type, the input filters, the hooks a mover overrides, and the sphere mode the arc move starts and ends.
using System.Collections.Generic;
using UnityEngine;

public partial class CameraMover
{
    [System.Flags]
    public enum InputFilter
    {
        None = 0,
        Zoom = 1,
        Rotate = 2,
        Tilt = 4,
        ZoomFilter = Zoom,
        TurnFilter = Rotate | Tilt
    }

    /// <summary>Head-position units to the rotate/tilt value passed on (1 is a half turn).</summary>
    protected const float HEAD_MOVEMENT_SCALE = 1f;

    protected Vector2 mLastHeadPosition;

    private bool mSphereActive;

    /// <summary>Which kinds of input the mover applies; all of them until set.</summary>
    public InputFilter Filters { get; set; } = InputFilter.Zoom | InputFilter.Rotate | InputFilter.Tilt;

    public virtual string Type
    {
        get { return "plane"; }
    }

    private void Awake()
    {
        OnAwake();
    }

    private void LateUpdate()
    {
        if (mSphereActive)
            OnUpdate();
    }

    protected virtual void OnAwake()
    {
    }

    protected virtual void OnUpdate()
    {
    }

    protected virtual void OnReset()
    {
    }

    /// <summary>Takes a batch of events; true when the mover used them.</summary>
    protected virtual bool ProcessInput(IEnumerable<GameInput.InputEvent> _input)
    {
        return false;
    }

    /// <summary>A value of 1 spans the whole interval.</summary>
    protected static float GetDeltaFromInterval(float _min, float _max, float _value)
    {
        return (_max - _min) * _value;
    }

    /// <summary>Starts the sphere mode around _center: from now on the mover places the camera each frame
    /// (speed and tilt limits are the sphere mover's own serialized ones).</summary>
    public void Init(Vector3 _center, float _speed, float _minTiltAngle, float _maxTiltAngle)
    {
        var sphere = this as SphereMover;
        if (sphere != null)
            sphere.SetCenter(_center);
        mSphereActive = true;
        enabled = true;
    }

    /// <summary>x turns round the centre, y tilts (1 is a half turn).</summary>
    public void Move(Vector3 _delta)
    {
        var sphere = this as SphereMover;
        if (!mSphereActive || sphere == null)
            return;
        if ((Filters & InputFilter.Rotate) == InputFilter.Rotate)
            sphere.Rotate(_delta.x);
        if ((Filters & InputFilter.Tilt) == InputFilter.Tilt)
            sphere.Tilt(_delta.y);
    }

    /// <summary>Ends the sphere mode and switches the sphere mover off.</summary>
    public void Uninit()
    {
        mSphereActive = false;
        enabled = false;
        OnReset();
    }
}
