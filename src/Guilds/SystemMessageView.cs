/*
 * Unity view for a system chat message. It copies the view model's MessageText into a single label
 * through a binding made after the base bindings.
 */
using Garsatia.Core.Config;
using Garsatia.Gui;
using Guilds.Models.Messages.Incoming;
using UnityEngine;
using UnityEngine.UI;

namespace Guilds
{
    [PlatformSpecificView(RunPlatform.All, typeof(SystemMessageView), "SystemMessage")]
    [MediatorUgui(0.5f)]
    public class SystemMessageView : MessageBaseView<SystemMessageViewModel, SystemMessage>
    {
        [SerializeField]
        private Text messageLabel;

        public string MessageText
        {
            get { return messageLabel.text; }
            set { messageLabel.text = value; }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            this.Bind(() => MessageText, vm => vm.MessageText);
        }
    }
}
