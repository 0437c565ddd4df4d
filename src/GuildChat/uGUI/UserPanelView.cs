using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;
using UnityEngine.UI;

namespace GuildChat.uGUI
{
    /// <summary>
    /// The user part of a guild chat message: name, level and the guild member mark.
    /// </summary>
    [MediatorUgui(0.5f)]
    [PlatformSpecificView(RunPlatform.All, typeof(UserPanelView), "UserPanel")]
    public class UserPanelView : View<UserPanelViewModel>
    {
        [SerializeField] private Text nameLabel;
        [SerializeField] private Text levelLabel;
        [SerializeField] private GameObject memberMark;

        public override ViewType ViewType { get { return ViewType.ChildComponent; } }

        public string Name
        {
            get { return nameLabel.text; }
            set { nameLabel.text = value; }
        }

        public string Level
        {
            get { return levelLabel.text; }
            set { levelLabel.text = value; }
        }

        public bool IsMember
        {
            get { return memberMark.activeSelf; }
            set { memberMark.SetActive(value); }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Name, vm => vm.Name);
            Bind(() => Level, vm => vm.Level);
            Bind(() => IsMember, vm => vm.IsMember);
        }
    }
}
