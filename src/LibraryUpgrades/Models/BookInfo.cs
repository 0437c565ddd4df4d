// Stand-in for the game's BookInfo: one book type's entry of library.Books (copies stored, bought today, the buying cooldown).
using Guilds.Models;
using Parsing;

namespace LibraryUpgrades.Models
{
    public class BookInfo : INotifyingEntity
    {
        public int Stored { get; set; }
        public int BoughtToday { get; set; }
        public Cooldown BuyingCooldown { get; set; }
    }
}
