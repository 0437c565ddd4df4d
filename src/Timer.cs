// Frame timer: counts the time its subclass measures each frame, raises
// OnTick every frame and OnTimeIsUp each time the set time has passed (then counts again).
using System;
using UnityEngine;

public abstract class Timer : MonoBehaviour
{
    public event Action<Timer, float> OnTick;
    public event Action<Timer> OnTimeIsUp;

    /// <summary>The time to count to, in seconds; 0 means tick only.</summary>
    public float timeValue;

    /// <summary>The time counted so far, in seconds.</summary>
    public float timeCounted;

    private bool mOwnsObject;

    /// <summary>Adds a T to the given object, or to a new object of its own when none is given.</summary>
    public static T Create<T>(GameObject go = null) where T : Timer
    {
        bool owns = go == null;
        if (owns)
            go = new GameObject(typeof(T).Name);
        T timer = go.AddComponent<T>();
        timer.mOwnsObject = owns;
        return timer;
    }

    public void SetTime(float time, float counted)
    {
        timeValue = time;
        timeCounted = counted;
        enabled = true;
    }

    public void Pause(bool pause)
    {
        enabled = !pause;
    }

    /// <summary>Stops for good: removes the timer (and the object Create made for it).</summary>
    public void Stop()
    {
        enabled = false;
        if (mOwnsObject)
            Destroy(gameObject);
        else
            Destroy(this);
    }

    protected abstract float CalculateDelta();

    protected void UpdateTimer()
    {
        float delta = CalculateDelta();
        timeCounted += delta;
        Action<Timer, float> tick = OnTick;
        if (tick != null)
            tick(this, delta);
        if (timeValue > 0 && timeCounted >= timeValue)
        {
            timeCounted = 0;
            Action<Timer> up = OnTimeIsUp;
            if (up != null)
                up(this);
        }
    }
}
