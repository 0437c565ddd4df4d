// Arc mover: flies the camera on an arc round a centre to face a target, and back to where it started.
using System;
using UnityEngine;

public class ArcMover : MonoBehaviour
{
    public float mSpeed = 2f;
    public float mDistance = 10f;

    private Vector3 mFromPosition, mToPosition, mStartPosition;
    private Vector3 mFromLook, mToLook, mStartLook;
    private Vector3 mArcCenter;
    private float mProgress = 1f;
    private bool mAway;

    public event Action<ArcMover> OnFinishMove;

    /// <summary>The centre of the last move out.</summary>
    public Vector3 Ceneter { get; private set; }

    /// <summary>False when a move is already under way.</summary>
    public bool MoveToTargetAround(Transform _target, Vector3 _center)
    {
        if (mProgress < 1f)
            return false;
        if (!mAway)
        {
            mStartPosition = transform.position;
            mStartLook = transform.position + transform.forward * (transform.position - _center).magnitude;
        }
        Ceneter = _center;
        Vector3 side = transform.position - _center;
        side.y = 0;
        Vector3 to = _center + (side.sqrMagnitude > 0 ? side.normalized : -Vector3.forward) * mDistance + Vector3.up * mDistance * 0.5f;
        Begin(to, _target != null ? _target.position : _center, _center);
        mAway = true;
        return true;
    }

    /// <summary>False when the camera is not away or a move is under way.</summary>
    public bool MoveBackAround()
    {
        if (!mAway || mProgress < 1f)
            return false;
        Begin(mStartPosition, mStartLook, Ceneter);
        mAway = false;
        return true;
    }

    private void Begin(Vector3 _to, Vector3 _look, Vector3 _center)
    {
        mFromPosition = transform.position;
        mFromLook = transform.position + transform.forward * (transform.position - _center).magnitude;
        mToPosition = _to;
        mToLook = _look;
        mArcCenter = _center;
        mProgress = 0f;
    }

    private void Update()
    {
        if (mProgress >= 1f)
            return;
        mProgress = Mathf.Min(1f, mProgress + Time.deltaTime * mSpeed);
        // The offset from the centre keeps a length between the two ends, which bends the path into an arc.
        Vector3 from = mFromPosition - mArcCenter, to = mToPosition - mArcCenter;
        transform.position = mArcCenter + Vector3.Lerp(from, to, mProgress).normalized * Mathf.Lerp(from.magnitude, to.magnitude, mProgress);
        transform.LookAt(Vector3.Lerp(mFromLook, mToLook, mProgress));
        if (mProgress >= 1f && OnFinishMove != null)
            OnFinishMove(this);
    }
}
