// BookInfo: one book type's entry of library.Books (copies stored, bought today, the buying cooldown).
using System;
using Common.Models;
using GameData.Definitions.LibraryUpgradesDefinition;
using Guilds.Attributes;
using Guilds.Models;
using Parsing;

namespace LibraryUpgrades.Models
{
    public class BookInfo : INotifyingEntity
    {
        [StateId]
        public LibraryBookType BookType { get; set; }
        public int Stored { get; set; }
        public int BoughtToday { get; set; }
        public Cooldown BuyingCooldown { get; set; }

        /// <summary>
        /// Copies left to buy: the book's max_for_day less those bought while the buying cooldown runs;
        /// all of them once it has run out (the shared logic's canBuyBook rule).
        /// </summary>
        public int AvailableToBuy
        {
            get
            {
                int max = Locator.Def.LibraryUpgrades.Books[BookType].MaxForDay;
                if (BuyingCooldown == null || BuyingCooldown.State == CooldownState.Off)
                    return max;
                return Math.Max(0, max - BoughtToday);
            }
        }
    }
}
