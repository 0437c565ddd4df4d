/*
 * Runs a loading dialog with a clamped progress bar and changing hints. Init shows the bar, resets
 * progress, loads the label font asynchronously and starts loading hints. Once hint data arrives,
 * a timer is created and puts in the next hint whenever it is up. A coroutine can creep progress
 * toward a random target. OnDispose stops coroutines and the timer and removes both event
 * handlers.
 */
using UnityEngine;
using System.Collections;

public class DLFDialogLeagueLoadingMediator : GuiMediatorBase
{
    private const float HintTime = 3;
    
    [SerializeField]
    private UILabel mHintLabel;
    [SerializeField]
    private ClippedProgressbar mProgressBar;
    [SerializeField]
    private UITexture mBackground;
    
    private Timer mHintTimer;
    private float mFakeProgress;
    private HintsTable mHintsTable = new HintsTable();
    /// <summary>
    /// The x and y values are the lower and upper bounds for the random target that fake progress
    /// stops at.
    /// </summary>
    private Vector2 mFakeProgressPercentRange = new Vector2(0.5f, 0.8f);

    public override ViewType ViewType { get { return ViewType.Dialog; } }

    public float Progress
    {
        get
        {
            return mProgressBar.Progress;
        }
        set
        {
            // Values outside 0..1 are clamped, so 1.2 is stored as 1.
            mProgressBar.Progress = Mathf.Clamp01(value);
        }
    }

    public void Init()
    {
        mProgressBar.gameObject.SetActive(true);
        
        mHintsTable.OnDataLoaded += HintDataLoaded;
        mHintsTable.Init();

        ResourceStorage.Instance.Get<Font>("NeoSansPro", delegate(Font _font)
        {
            mHintLabel.ambigiousFont = _font;
        });

        Progress = 0;
    }

    private void StartProgressImitetor()
    {
        mFakeProgress = Random.Range(mFakeProgressPercentRange.x, mFakeProgressPercentRange.y);
        StartCoroutine(ProgressImitator());
    }
    
    private IEnumerator ProgressImitator()
    {
        if(Progress <= mFakeProgress)
        {
            // Adds 10% per second, so starting at 0 it passes 0.5 after about five seconds; each
            // step starts a fresh coroutine until the target is passed.
            Progress += 0.1f * Time.deltaTime;
            yield return new WaitForEndOfFrame();
            StartCoroutine(ProgressImitator());
        }
    }

    private void HintDataLoaded(HintsTable obj)
    {
        mHintTimer = Timer.Create<DummyTimer>(gameObject);
        mHintTimer.OnTimeIsUp += HintTimerUp;
        mHintTimer.SetTime(HintTime, 0);
        // Shows the first hint right away instead of waiting for the timer.
        HintTimerUp();
    }

    private void HintTimerUp(Timer obj = null)
    {
        mHintLabel.text = mHintsTable.NextHint;
    }
    
    void OnDestroy()
    {
        StopAllCoroutines();
    }

    protected override void OnDispose()
    {
        StopAllCoroutines();
        mHintsTable.OnDataLoaded -= HintDataLoaded;
        
        if(mHintTimer != null)
        {
            mHintTimer.Stop();
            mHintTimer.OnTimeIsUp -= HintTimerUp;
        }
        
        base.OnDispose();
    }
}
