/*
 * Yes/no dialog mediator contract. InitOK takes one button label (default "close") and InitYesNo
 * takes two (defaults "yes" and "no"). Results come through OnConfirm, OnCancel and CloseHandler.
 */
using System;
using UnityEngine;

interface IDialogYesNoMediator : IDisposable
{
    event Action<IView> CloseHandler;

    bool CloseAsCancel
    {
        set;
        get;
    }

    GameObject gameObject
    {
        get;
    }

    void InitOK(string _title, string _simpleText, string _okLabel = "close", bool _useGreenOk = false);
    void InitYesNo(string _title, string _simpleText, string _yesLabel = "yes", string _noLabel = "no");

    void OnCreate();

    event Action OnCancel;

    event Action<bool> OnConfirm;
}
