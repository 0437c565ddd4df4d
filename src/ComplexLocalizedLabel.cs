// ComplexLocalizedLabel: a label showing a locale string formatted with values, refreshed on Update.
using UnityEngine;

public class ComplexLocalizedLabel : MonoBehaviour
{
    [SerializeField] private UILabel mLabel;

    private string mKey;
    private object[] mArgs;
    private bool mDirty;

    public void Init(string key, params object[] args)
    {
        mKey = key;
        mArgs = args;
        mDirty = true;
    }

    void Update()
    {
        if (!mDirty)
            return;
        mDirty = false;
        mLabel.text = Locale.Instance.GetString(mKey, mArgs);
    }
}
