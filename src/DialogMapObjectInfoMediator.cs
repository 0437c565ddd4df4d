// Dialog: the info dialog of a map object, as InfoType maps it; closed by its button.
using System;
using UnityEngine;

public class DialogMapObjectInfoMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UIButton mCloseButton;
    [SerializeField] private UIButton mUpgradeButton;
    private Action mOnUpgrade;

    public IMapObjectModel Model { get; private set; }

    // The upgrade button closes the dialog and runs _onUpgrade.
    public void Init(IMapObjectModel _model, Action _onUpgrade)
    {
        Model = _model;
        mOnUpgrade = _onUpgrade;
    }

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        mEvents.Map(mCloseButton.onClick, Close);
        mEvents.Map(mUpgradeButton.onClick, () => { Close(); mOnUpgrade(); });
    }
}
