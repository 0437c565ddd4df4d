// Dialog tab: a labelled button of a DialogTabGroup; onChangeHandler runs when a click chooses it.
using System;
using UnityEngine;

public class DialogTab : MonoBehaviour
{
    [SerializeField] private UIButton mButton;
    [SerializeField] private UILabel mLabel;

    public Action onChangeHandler;

    public UIButton Button
    {
        get { return mButton; }
    }

    public void SetLabel(string text)
    {
        mLabel.text = text;
    }
}
