// Library queries: each asks the shared logic's library.* query through ISharedController.Query.
using System;
using Common.Models;
using LibraryUpgrades.Models;
using Utils;

namespace LibraryUpgrades.SharedLogic
{
    /// <summary>
    /// Each check stamps the arguments with the server time and converts them with the commands'
    /// ToParams, so queries and commands see the same parameter names.
    /// </summary>
    public class LibrarySharedLogicQueries : ServiceBase, ILibrarySharedLogicQueries
    {
        public ErrorCode CanBuyBook(BuyBookArguments arguments)
        {
            return Check("library.canBuyBook", arguments);
        }

        public ErrorCode CanUseBook(UseBookArguments arguments)
        {
            return Check("library.canUseBook", arguments);
        }

        public ErrorCode CanRollUpgrade(RollUpgradeArguments arguments)
        {
            return Check("library.canRollUpgrade", arguments);
        }

        public float CalculateParameterModifier(CalculateParameterModifierArguments arguments)
        {
            AJSValue value = Ask("library.calculateParameterModifierQuery", arguments);
            // A null answer counts as no modifier, 0. Any other answer is read as a number and
            // narrowed to float.
            return value.IsNull ? 0f : (float)value.AsNumber;
        }

        /// <summary>
        /// Unlike the other queries, this one sends no arguments and no time stamp.
        /// </summary>
        public bool HaveActiveEvent()
        {
            AJSValue value = Use<ISharedController>().Query("library.haveActiveEvent");
            // A null answer is treated as no active event.
            return !value.IsNull && value.AsBool;
        }

        /// <summary>
        /// Sets Time on the caller's arguments object, which stays changed after the call.
        /// </summary>
        private AJSValue Ask(string name, Guilds.Models.Services.ServiceArguments arguments)
        {
            arguments.Time = Use<ISharedController>().GetServerTimeNow();
            return Use<ISharedController>().Query(name, LibrarySharedLogicCommands.ToParams(arguments));
        }

        /// <summary>"ok" is Ok; an error code ("dragon_not_found") is its ErrorCode, an unknown one Unknown.</summary>
        private ErrorCode Check(string name, Guilds.Models.Services.ServiceArguments arguments)
        {
            AJSValue value = Ask(name, arguments);
            // A null answer becomes a null code, which ToErrorCode turns into Unknown.
            return ToErrorCode(value.IsNull ? null : value.AsString);
        }

        internal static ErrorCode ToErrorCode(string code)
        {
            if (code == null)
                return ErrorCode.Unknown;
            // A linear scan over every ErrorCode, comparing each snake-cased name with the code.
            // The first match wins, and no match gives Unknown.
            foreach (ErrorCode errorCode in Enum.GetValues(typeof(ErrorCode)))
                if (errorCode.ToString().ToSnakeCase() == code)
                    return errorCode;
            return ErrorCode.Unknown;
        }
    }
}
