/*
 * Holds a win-streak count and remaining time. Each setter stores its value and, when its label is
 * assigned, writes the value into a localized format string, with the time passed to StringifyTime
 * as total milliseconds.
 */
using UnityEngine;
using System;

public class DLFWinStreakElementMediator : MonoBehaviour
{
    [SerializeField]
    UILabel mLabelWSInfo;
    [SerializeField]
    UILabel mLabelWSTimeLeft;

    int mWSCount = 0;
    TimeSpan mWSTimeleft = TimeSpan.Zero;

    public int WSCount
    {
        get { return mWSCount; }
        set 
        {
            mWSCount = value;
            // Without a label the value is still kept for the getter.
            if (mLabelWSInfo == null) return;
            mLabelWSInfo.text = string.Format(Locale.Instance.GetString( "dlf_winstreak_count_caption" ), mWSCount );    
        }
    }

    public TimeSpan WSTimeleft
    {
        get { return mWSTimeleft; }
        set
        {
            mWSTimeleft = value;
            if (mLabelWSTimeLeft == null) return;
            string time = ToolHelper.StringifyTime( mWSTimeleft.TotalMilliseconds, ToolHelper.SHORT_TIME_SCHEMA, 2, false );
            mLabelWSTimeLeft.text = String.Format( Locale.Instance.GetString( "dlf_winstreak_timeleft_caption" ), time );
        }
    }

    void OnDestroy()
    {
    }
}
