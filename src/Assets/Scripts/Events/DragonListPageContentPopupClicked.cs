// Dragon book event: a dragon of the book's list was selected, by type id.
namespace Assets.Scripts.Events
{
    public class DragonListPageContentPopupClicked : IEvent
    {
        public DragonListPageContentPopupClicked(string dragonId)
        {
            DragonId = dragonId;
        }

        public string DragonId { get; private set; }
    }
}
