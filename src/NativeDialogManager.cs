using Assets.Scripts.Common.Managers;

/// <summary>
/// The platform dialog service: finds the platform listener in the scene, or creates one on an
/// object of its own that survives reloads, with the back key's listener.
/// </summary>
public class NativeDialogManager : ServiceBaseMonoBehaviour, INativeDialogManager
{
    private ICommonListener mActionListener;

    public ICommonListener ActionListener
    {
        get
        {
            if (mActionListener == null)
            {
                mActionListener = FindObjectOfType(typeof(AndroidListener)) as ICommonListener;
                if (mActionListener == null)
                {
                    UnityEngine.GameObject listener = new UnityEngine.GameObject("AndroidListener");
                    listener.AddComponent<PersistentObject>();
                    listener.AddComponent<BackButtonListener>();
                    mActionListener = listener.AddComponent<AndroidListener>();
                }
            }
            return mActionListener;
        }
    }
}
