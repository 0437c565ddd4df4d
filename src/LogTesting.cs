/*
 * Test component driven from the Inspector: setting sendLog sends one fixed multi-line message
 * through all four CustomLogger levels on the next frame.
 */
using UnityEngine;

public class LogTesting : MonoBehaviour {

    public bool sendLog;
    public string message;

    public string xz_tag;

    public string startUnity;

    public string stopUnity;

    public string startCustom;

    public string stopCustom;

    public float a;

    public Rect b;

    public Vector2 c;
    public Vector3 d;
    public Texture e;
    public Color f;

	// Update is called once per frame
	void Update ()
    {
        if (sendLog)
        {
            // The flag is cleared first, so each time it is set the message is logged once, not
            // every frame.
            sendLog = false;
            // Replaces any message typed in the Inspector with this fixed multi-line text.
            message = "asdhkghlkhgkfdghakdfbhaier;ghi;H;KAHVB;BHAH \n sjlfhlghslghlHKLHVLIGHFRLGHRGIHrfgfhbvh;hgteg\n jhsghILHGVBKHSRLGHBWRJGBDJBVGJLARHGLGRH\n khgkdhfskdfkhjtrhjikjdhfklslhgwrhgkihbkfdghisahgikfdhgikhgkldfhgastg\n raiuhgidsauhgghakdlghiaeurhgidfhgdahgaieghidhgihgaihgidg\n rhaiurghislhgidfhgaiuhrtgiuhfhusdgishgifshiihifhjsifhihfig ";
            // The same message and xz_tag go to every level, so their outputs can be compared.
            CustomLogger.LogInfo(message, xz_tag);
            CustomLogger.LogDebug(message, xz_tag);
            CustomLogger.LogError(message, xz_tag);
            CustomLogger.LogWarning(message, xz_tag);
        }
    }
}
