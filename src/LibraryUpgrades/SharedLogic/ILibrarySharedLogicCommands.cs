/*
 * Library command contract: buy, use and roll take arguments objects, while tutorial start and
 * finish take none. The three arguments types match CanBuyBook, CanUseBook and CanRollUpgrade.
 */
using LibraryUpgrades.Models;

namespace LibraryUpgrades.SharedLogic
{
    internal interface ILibrarySharedLogicCommands : IServiceBase
    {
        void BuyBook(BuyBookArguments arguments);
        void UseBook(UseBookArguments arguments);
        void RollUpgrade(RollUpgradeArguments arguments);
        void FinishTutorial();
        void StartTutorial();
    }
}
