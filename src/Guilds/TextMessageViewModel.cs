/*
 * Presents a chat TextMessage to a view: its text, its sender, whether the current user sent it,
 * and a context-menu model for that sender. Init hands new data to the base class, then raises
 * change notifications for MessageText, IsMineMessage and UserId.
 */
using uGUI.Carousel;
using Guilds.Models;
using Guilds.Models.Messages.Chat;

namespace Guilds
{   
    public class TextMessageViewModel : MessageBaseViewModel<TextMessage>
    {
        public TextMessageViewModel(IServiceContainer container, IViewModelFactory factory) 
            : base(container, factory)
        {
            this.data = new TextMessage();
        }

        public string MessageText
        {
            get
            {
                return this.data.Text;
            }
        }

        public bool IsMineMessage
        {
            get
            {
                // Compares the sender's HybridId with the configured user's; true marks this as
                // the local user's own message.
                return this.data.Sender.HybridId == this.Use<IConfig>().UserHybridId;
            }
        }

        protected override void Init(uGUI.Carousel.IData _data)
        {
            // Rebinding the same instance skips base Init and the three notifications.
            if (_data == this.data) 
                return;
            base.Init(_data);
            this.PropertyChanged(() => MessageText);
            this.PropertyChanged(() => IsMineMessage);
            this.PropertyChanged(() => UserId);
        }

        public UserId UserId
        {
            get { return this.data.Sender; }
        }

        public IViewModel CreateContextMenuViewModel()
        {
            // The child model receives this message's sender as its UserId.
            MessageContextMenuViewModel model = CreateChildViewModel<MessageContextMenuViewModel>();
            model.UserId = UserId;
            return model;
        }
    }
}
