/*
 * Exposes a SystemMessage's text to a view, starting from an empty message and raising a
 * MessageText change after each new binding.
 */
using uGUI.Carousel;

namespace Guilds
{
    public class SystemMessageViewModel : MessageBaseViewModel<SystemMessage>
    {
        public SystemMessageViewModel(IServiceContainer container, IViewModelFactory factory)
            : base(container, factory)
        {
            this.data = new SystemMessage();
        }

        public string MessageText
        {
            get { return this.data.Text; }
        }

        protected override void Init(uGUI.Carousel.IData _data)
        {
            // Rebinding the same instance returns early, so no notification fires.
            if (_data == data)
                return;
            
            base.Init(_data);
            this.PropertyChanged(() => this.MessageText);
        }
    }
}
