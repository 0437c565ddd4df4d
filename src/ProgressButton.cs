// GUI widget: a labeled button that also shows how far a running process is (a filled bar and the time left).
using UnityEngine;

public class ProgressButton : LabeledButton
{
    [SerializeField] private UISprite mProgressBar;
    [SerializeField] private UILabel mProgressLabel;
    private float mProgressValue;

    /// <summary>0 to 1; setting it shows the progress.</summary>
    public float ProgressValue
    {
        get { return mProgressValue; }
        set
        {
            mProgressValue = Mathf.Clamp01(value);
            NGUITools.SetActive(mProgressBar.gameObject, true);
            NGUITools.SetActive(mProgressLabel.gameObject, true);
            UpdateProgressSprites();
        }
    }

    public string ProgressText
    {
        get { return mProgressLabel.text; }
        set { mProgressLabel.text = value; }
    }

    public void HideProgress()
    {
        NGUITools.SetActive(mProgressBar.gameObject, false);
        NGUITools.SetActive(mProgressLabel.gameObject, false);
    }

    public void UpdateProgressSprites()
    {
        mProgressBar.fillAmount = mProgressValue;
    }
}
