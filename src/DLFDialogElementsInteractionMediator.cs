/*
 * Dialog whose only behavior is closing itself. On creation, both the close button and the cross
 * button are mapped to Close, so either one dismisses it.
 */
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof (DLFDialogElementsInteractionMediator), "DLFDialogElementsInteraction")]
public class DLFDialogElementsInteractionMediator : View<ViewModelBase>
{

    [SerializeField]
    private UIButton CloseButton;
    [SerializeField]
    private UIButton CrossCloseButton;

    public override ViewType ViewType
    {
        get
        {
            return ViewType.Dialog;
        }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        Events.Map(CloseButton.onClick, Close);
        Events.Map(CrossCloseButton.onClick, Close);
    }
}
