// Clipped progress bar: a fill sprite whose shown part is the progress (0..1).
using UnityEngine;

public class ClippedProgressbar : MonoBehaviour
{
    [SerializeField]
    private UISprite mFill;

    private float mProgress;

    public float Progress
    {
        get { return mProgress; }
        set
        {
            mProgress = value;
            mFill.fillAmount = value;
        }
    }
}
