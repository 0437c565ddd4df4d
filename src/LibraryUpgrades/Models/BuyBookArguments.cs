// Library argument class: a book bought (and spent at once) on a dragon's parameter; it is a UseBookArguments, as CanUseBook is asked with one.
namespace LibraryUpgrades.Models
{
    public class BuyBookArguments : UseBookArguments
    {
    }
}
