/*
 * Holds a creation time and a duration and measures them against TimeProvider.Instance; the
 * TimeSpan results read the difference as milliseconds and clamp at zero.
 */
using System;

namespace Guilds.Models
{
    [Serializable]
    public class Lifetime : ITimeLimited
    {
        public Lifetime(){}

        public double CreationTime { get; set; }
        public bool CanExpire { get; set; }
        public double Duration { get; set; }
        public double ExpireTime {  get { return CreationTime + Duration; } }

		public bool Expired()
		{
			return CanExpire && CreationTime + Duration <= TimeProvider.Instance.GetTime();
		}

	    public TimeSpan GetTimeLeft()
	    {
		    return TimeSpan.FromMilliseconds(
			    Math.Max(CreationTime + Duration - TimeProvider.Instance.GetTime(), 0));
	    }

        public TimeSpan GetTimePass()
        {
            return TimeSpan.FromMilliseconds(
                Math.Max(TimeProvider.Instance.GetTime() - CreationTime, 0));
        }
        
        public float GetProgress()
        {
            // Durations under 1 give 0; otherwise the result is unclamped, e.g. created at 1000
            // with duration 4000 and now 3000 gives 0.5, and past expiry it exceeds 1.
            return Duration < 1 ? 0 : (float) ((TimeProvider.Instance.GetTime() - CreationTime) / Duration);
        }
    }
}
