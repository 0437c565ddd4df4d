// Stand-in for NGUI: UITweener, the base of tweens: plays over its duration, frame by frame, and runs onFinished at the end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
    }

    public Method method = Method.Linear;
    /// <summary>Seconds from start to end; 0 ends on the first frame.</summary>
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor;

    /// <summary>Gets or adds the tween on the object, rewound, and plays it.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.enabled = true;
        return comp;
    }

    public void PlayForward()
    {
        enabled = true;
    }

    /// <summary>Rewinds to the start and applies it.</summary>
    public void ResetToBeginning()
    {
        mFactor = 0f;
        Sample(0f, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    protected virtual void Update()
    {
        mFactor = duration > 0f ? Mathf.Clamp01(mFactor + Time.deltaTime / duration) : 1f;
        bool finished = mFactor >= 1f;
        Sample(mFactor, finished);
        if (!finished) return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    // Applies the tween at the factor, eased by the method.
    private void Sample(float factor, bool isFinished)
    {
        float f = factor;
        if (method == Method.EaseIn) f = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f));
        else if (method == Method.EaseOut) f = Mathf.Sin(0.5f * Mathf.PI * f);
        else if (method == Method.EaseInOut) f = 0.5f - 0.5f * Mathf.Cos(Mathf.PI * f);
        OnUpdate(f, isFinished);
    }
}
