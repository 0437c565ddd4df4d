using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;
using UnityEngine.UI;

namespace GuildChat.uGUI
{
    /// <summary>
    /// The guild part of a private guild chat message: its name and level.
    /// </summary>
    [MediatorUgui(0.5f)]
    [PlatformSpecificView(RunPlatform.All, typeof(GuildIconView), "GuildIcon")]
    public class GuildIconView : View<GuildIconViewModel>
    {
        [SerializeField] private Text nameLabel;
        [SerializeField] private Text levelLabel;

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

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Name, vm => vm.Name);
            Bind(() => Level, vm => vm.Level);
        }
    }
}
