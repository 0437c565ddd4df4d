/*
 * Shows the current guild's name in a label tied to the view model's Name. Its change and cancel
 * buttons go to the view model's ChangeGuild and ToInfo.
 */
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.Develop | RunPlatform.Android | RunPlatform.iOS | RunPlatform.Amazon | RunPlatform.Wp, typeof(GuildChangeMediator),"DialogGuilds")]
public class GuildChangeMediator : View<GuildChangeViewModel>
{
    [SerializeField]
    private UIButton _changeButton;

    [SerializeField]
    private UILabel _nameLabel;
    
    [SerializeField]
    private UIButton _cancelButton;

    public override ViewType ViewType
    {
        get
        {
            return ViewType.ChildComponent;
        }
    }

    protected override void PrepareBindings()
    {
        // Pairs the Name property below with the view model's Name.
        this.Bind(() => Name, vm => vm.Name );
    }

    public string Name
    {
        get
        {
            return _nameLabel.text;
        }
        set
        {
            _nameLabel.text = value;
        }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        // Change saves the edit through the parent edit view model and then returns to the info
        // page. Cancel only returns.
        Events.Map(_changeButton.onClick, ViewModel.ChangeGuild);
        Events.Map(_cancelButton.onClick, ViewModel.ToInfo);
    }
}
