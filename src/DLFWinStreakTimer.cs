/*
 * Counts down the current win streak on a label about once a second. Once the streak period has
 * run out, it zeroes the streak, clears its collected rewards and raises OnWinStreakReset.
 */
using System;
using UnityEngine;

public class DLFWinStreakTimer : MonoBehaviour
{
    [SerializeField]
    UILabel mLabel;

    public event Action OnWinStreakReset;

    float dt;
    void Start()
    {
        dt = 0f;
    }
    void Update()
    {
        if ( Locator.Player == null || Locator.Player.Tournament == null || Locator.Player.Tournament.Model.WinningStreakCount == 0 ) return;
        dt += Time.deltaTime;
        // Only the frame where dt reached one second and was reset to zero gets past the next
        // check.
        if ( dt >= 1f ) dt = 0f;
        
        if ( dt != 0f ) return;
        // Example: with the last victory at 1,000, a period of 500 and now at 1,200, 300 is shown;
        // at 1,600 the result is -100 and the streak resets.
        double diffTime = Locator.Player.Tournament.Model.LastVictoryTimeStamp + Locator.Player.Tournament.Config.WinStreakPeriodMS - TimeProvider.Instance.GetTime();
        if ( diffTime <= 0 )
        {
            if ( Locator.Player.Tournament.Model.WinningStreakCount > 0 )
            {
                mLabel.text = "0";
                Locator.Player.Tournament.Model.WinningStreakCount = 0;
                Locator.Player.Tournament.Model.collectedWinStreakRewards.Clear();
                OnWinStreakReset?.Invoke();
            }
        }
        else
        {
            mLabel.text = ToolHelper.StringifyTime( diffTime, ToolHelper.SHORT_TIME_SCHEMA, 2, false );
        }
    }
}
