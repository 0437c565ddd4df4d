// The game's FPS meter: counts the frames of each half-second interval; Fps is the last rate.
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
    private const float UpdateInterval = 0.5f;

    private float mTimeLeft = UpdateInterval;
    private float mAccumulated;
    private int mFrames;

    public static float Fps { get; private set; }

    private void Update()
    {
        mTimeLeft -= Time.deltaTime;
        mAccumulated += Time.deltaTime;
        mFrames++;
        if (mTimeLeft <= 0f)
        {
            if (mAccumulated > 0f)
                Fps = mFrames / mAccumulated;
            mTimeLeft = UpdateInterval;
            mAccumulated = 0f;
            mFrames = 0;
        }
    }
}
