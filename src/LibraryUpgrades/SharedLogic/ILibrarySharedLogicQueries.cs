/*
 * Library check contract. Three checks return an ErrorCode for the commands' arguments types, a
 * float parameter modifier is computed from its own arguments, and HaveActiveEvent returns a bool.
 */
using Common.Models;
using LibraryUpgrades.Models;

namespace LibraryUpgrades.SharedLogic
{
    internal interface ILibrarySharedLogicQueries : IModelService, IServiceBase
    {
        ErrorCode CanBuyBook(BuyBookArguments arguments);
        ErrorCode CanUseBook(UseBookArguments arguments);
        ErrorCode CanRollUpgrade(RollUpgradeArguments arguments);
        float CalculateParameterModifier(CalculateParameterModifierArguments arguments);
        bool HaveActiveEvent();
    }
}
