// Library commands: each runs the shared logic's library command through ISharedController.OnAction.
using System;
using System.Collections.Generic;
using System.Reflection;
using Guilds.Models.Services;
using LibraryUpgrades.Models;
using Utils;

namespace LibraryUpgrades.SharedLogic
{
    /// <summary>
    /// Each public method maps to one named shared-logic action. Its arguments object is
    /// time-stamped and flattened to a name/value dictionary before dispatch.
    /// </summary>
    public class LibrarySharedLogicCommands : ServiceBase, ILibrarySharedLogicCommands
    {
        public void BuyBook(BuyBookArguments arguments)
        {
            Run("library_buy_book", arguments);
        }

        public void UseBook(UseBookArguments arguments)
        {
            Run("library_use_book", arguments);
        }

        public void RollUpgrade(RollUpgradeArguments arguments)
        {
            Run("library_roll_upgrade", arguments);
        }

        public void FinishTutorial()
        {
            Run("library_finish_tutorial", new TutorialArguments());
        }

        public void StartTutorial()
        {
            Run("library_start_tutorial", new TutorialArguments());
        }

        /// <summary>
        /// Carries only the members of ServiceArguments, so the tutorial actions send little more
        /// than the time stamp.
        /// </summary>
        private class TutorialArguments : ServiceArguments
        {
        }

        /// <summary>
        /// The server time is written into the caller's own arguments object before conversion, so
        /// it appears among the params as the Time property.
        /// </summary>
        private void Run(string name, ServiceArguments arguments)
        {
            arguments.Time = Use<ISharedController>().GetServerTimeNow();
            Use<ISharedController>().OnAction(name, ToParams(arguments), false);
        }

        /// <summary>
        /// The arguments' properties by name, as the shared logic reads them ("BookType",
        /// "DragonId"); enum values go as the definitions' keys ("library_book_simple").
        /// </summary>
        internal static Dictionary<string, object> ToParams(object arguments)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            // Only public instance properties are sent, including inherited ones such as Time.
            // Fields are not sent.
            foreach (PropertyInfo property in arguments.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = property.GetValue(arguments, null);
                // A null value stays null, because the Enum test fails on null. Any non-enum value
                // is passed through unchanged.
                result[property.Name] = value is Enum ? value.ToString().ToSnakeCase() : value;
            }
            return result;
        }
    }
}
