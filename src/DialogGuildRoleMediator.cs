// Guild role dialog: a button for each role the player may give the member; a press assigns that role and closes the dialog.
using Garsatia.Core.Config;
using Garsatia.Gui;
using Guilds.Models;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(DialogGuildRoleMediator), "DialogGuildRole")]
public class DialogGuildRoleMediator : View<DialogGuildRoleViewModel>
{
    [SerializeField] private UILabel _nameLabel;
    [SerializeField] private UIButton _memberButton;
    [SerializeField] private UIButton _mentorButton;
    [SerializeField] private UIButton _elderButton;
    [SerializeField] private UIButton _headButton;
    [SerializeField] private UIButton _closeButton;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        Events.Map(_closeButton.onClick, Close);
        // ViewModel must already be bound in OnCreate, because its User is read here.
        _nameLabel.text = ViewModel.User.UserName;
        Offer(_memberButton, GuildRole.GuildMember);
        Offer(_mentorButton, GuildRole.Mentor);
        Offer(_elderButton, GuildRole.Elder);
        Offer(_headButton, GuildRole.Head);
    }

    private void Offer(UIButton button, GuildRole role)
    {
        // A role the player cannot assign gets a hidden button. Its click handler is still mapped
        // but cannot be reached.
        button.gameObject.SetActive(ViewModel.CanAssign(role));
        Events.Map(button.onClick, () =>
        {
            // The role is assigned, then the dialog closes, so one dialog assigns at most one
            // role.
            ViewModel.Assign(role);
            Close();
        });
    }
}
