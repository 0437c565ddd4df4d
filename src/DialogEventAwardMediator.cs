/*
 * Dialog mediator whose Init and onCreate do nothing; it only holds serialized caption, button and
 * texture references and reports its view type as Dialog.
 */
using Assets.Scripts.GameData.ViewModels;
using UnityEngine;

/// <summary>
/// Mediator for DialogEventAward
/// </summary>

public class DialogEventAwardMediator : GuiMediatorBase
{
    [SerializeField] private UILabel mCaptionLabel;
    [SerializeField] private UILabel mCollectButtonLabel;
    [SerializeField] private UIButton mCollectButton;
    [SerializeField] private UITexture mTexture;

    public void Init()
    {
    }

    public void onCreate()
    {
    }

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }
}
