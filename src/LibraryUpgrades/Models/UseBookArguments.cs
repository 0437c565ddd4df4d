// Library argument class: the book to use on a dragon's upgrade parameter.
using Guilds.Models.Services;
using GameData.Definitions.LibraryUpgradesDefinition;

namespace LibraryUpgrades.Models
{
    public class UseBookArguments : ServiceArguments
    {
        public LibraryBookType BookType { get; set; }
        public int DragonId { get; set; }
        public LibraryUpgradeParameter Parameter { get; set; }
    }
}
