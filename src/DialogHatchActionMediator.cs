// DialogHatchActionMediator: an egg whose time is over; its button takes the player to a habitat for the newborn (the hatch tool), as a transfer resumes a hatch.
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(DialogHatchActionMediator), "DialogHatchAction")]
public class DialogHatchActionMediator : View<ViewModelBase>
{
    [SerializeField] private UILabel mName;
    [SerializeField] private UIButton mHatchButton;
    [SerializeField] private UIButton mCloseButton;

    private DragonObjectModel mEgg;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        Events.Map(mHatchButton.onClick, OnHatchClick);
        Events.Map(mCloseButton.onClick, Close);
    }

    public void Init(DragonObjectModel egg)
    {
        mEgg = egg;
        mName.text = egg.Name;
    }

    private void OnHatchClick()
    {
        DragonObjectModel egg = mEgg;
        var toolManager = ToolManager;
        Close();
        Use<IMoveDragonService>().Move(egg, () =>
        {
            toolManager.SwitchTool(Constants.HATCH_TOOL);
            toolManager.SetTarget(egg);
        });
    }
}
