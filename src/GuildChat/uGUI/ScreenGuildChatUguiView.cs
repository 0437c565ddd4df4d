// Guild chat screen (uGUI): the chat and incoming tabs, one message view a
// message (the view its message class names with TypeMap), the input line with its send button,
// and the close button.
using System;
using System.Collections.Generic;
using System.Linq;
using Garsatia.Gui;
using Guilds.Models.Messages;
using UnityEngine;
using UnityEngine.UI;

namespace GuildChat.uGUI
{
    [PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(ScreenGuildChatUguiView), "ScreenGuildChatUgui")]
    public class ScreenGuildChatUguiView : View<ScreenGuildChatUguiViewModel>
    {
        public Toggle btnChatTab;
        public Toggle btnIncomingTab;
        public Button btnClose;

        [SerializeField] private Button btnSend;
        [SerializeField] private UIInput input;
        [SerializeField] private Transform content;
        [SerializeField] private Text newChatLabel;
        [SerializeField] private Text newIncomingLabel;

        /// <summary>
        /// The views built for the current messages. They are destroyed and rebuilt as a whole on
        /// every Messages update.
        /// </summary>
        private readonly List<IView> _messageViews = new List<IView>();

        public override ViewType ViewType
        {
            get { return ViewType.Screen; }
        }

        public override void OnCreate()
        {
            base.OnCreate();
            btnClose.onClick.AddListener(Close);
            btnSend.onClick.AddListener(OnSend);
            // Only the tab that turns on acts; the false sent to the tab turning off is ignored.
            btnChatTab.onValueChanged.AddListener(on => { if (on) ViewModel.IncomingMode = false; });
            btnIncomingTab.onValueChanged.AddListener(on => { if (on) ViewModel.IncomingMode = true; });
        }

        /// <summary>
        /// The open generic IGuiManager.CreateView, looked up once and closed over each message's
        /// view type below.
        /// </summary>
        private static readonly System.Reflection.MethodInfo CreateViewMethod = typeof(IGuiManager).GetMethod("CreateView");

        /// <summary>
        /// The setter runs when the binding pushes the view model's list.
        /// </summary>
        private List<Message> Messages
        {
            get { return ViewModel.Messages; }
            set
            {
                var factory = _container.Use<ViewCreation.IViewFactory>();
                foreach (IView view in _messageViews)
                    factory.DestroyView(view);
                _messageViews.Clear();
                foreach (Message message in value)
                {
                    Type viewType = TypeMapAttribute.GetTypeByClass(message.GetType());
                    if (viewType == null)
                        continue;
                    // The new view is placed under content, and the other two arguments are passed
                    // as null.
                    var view = (IView)CreateViewMethod.MakeGenericMethod(viewType)
                        .Invoke(Use<IGuiManager>(), new object[] { content.gameObject, null, null });
                    // The mapped view type needs a public Data property that accepts the message.
                    // It is set through reflection after the view is created.
                    viewType.GetProperty("Data").SetValue(view, message, null);
                    _messageViews.Add(view);
                }
                // Every message passed in is marked read, including those skipped for having no
                // mapped view.
                ViewModel.MarkShownRead(value);
            }
        }

        private int NewChatCount
        {
            get { return ViewModel.NewChatCount; }
            // A count of zero or less shows no number.
            set { newChatLabel.text = value > 0 ? value.ToString() : string.Empty; }
        }

        private int NewIncomingCount
        {
            get { return ViewModel.NewIncomingCount; }
            set { newIncomingLabel.text = value > 0 ? value.ToString() : string.Empty; }
        }

        private bool InGuild
        {
            get { return ViewModel.InGuild; }
            set
            {
                // Outside a guild, the send button and the input line stop taking input.
                btnSend.interactable = value;
                input.enabled = value;
            }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Messages, vm => vm.Messages);
            Bind(() => NewChatCount, vm => vm.NewChatCount);
            Bind(() => NewIncomingCount, vm => vm.NewIncomingCount);
            Bind(() => InGuild, vm => vm.InGuild);
        }

        private void OnSend()
        {
            // Empty text sends nothing, and the input is cleared only after a send.
            if (string.IsNullOrEmpty(input.value))
                return;
            ViewModel.Send(input.value);
            input.value = string.Empty;
        }
    }
}
