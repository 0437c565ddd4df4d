// Stand-in for the Flurry analytics SDK: sessions are written to the log, nothing is sent.
using UnityEngine;

public class FlurryAgent
{
    private static FlurryAgent sInstance;

    public static FlurryAgent Instance
    {
        get
        {
            if (sInstance == null)
                sInstance = new FlurryAgent();
            return sInstance;
        }
    }

    public void onStartSession()
    {
        Debug.Log("Flurry: session started");
    }
}
