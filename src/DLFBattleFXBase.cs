// Battle effect base: an effect set on a dragon's point that plays for its duration, then says it is over and goes.
using System;
using System.Collections;
using UnityEngine;

public class DLFBattleFXBase : MonoBehaviour
{
    [SerializeField]
    private float mDuration = 1f;

    public event Action mFXOverEvent;

    public TargetTypes Target { get; private set; }

    /// <summary>Starts the effect on its target; the camera and owner are those it is shown with.</summary>
    public void Init(TargetTypes target, Camera camera, GameObject owner)
    {
        Target = target;
        StartCoroutine(PlayRoutine());
    }

    private IEnumerator PlayRoutine()
    {
        yield return new WaitForSeconds(mDuration);
        if (mFXOverEvent != null)
            mFXOverEvent();
        Destroy(gameObject);
    }
}
