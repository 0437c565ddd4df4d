using Common.Models;
using Guilds.Models.Services;
using System.Linq;
using System.Reflection;
using Parsing;

namespace Common.SharedLogic
{
    /// <summary>
    /// Commands executed in shared logic on server and device. These result in data change.
    /// </summary>
    public abstract class SharedLogicCommands : ServiceBase
    {
        public class EmptyArgs : ServiceArguments
        {}

        protected void Execute(string name)
        {
            Execute<EmptyArgs>(name, new EmptyArgs());
        }

        /// <summary>
        /// The time is stamped before reflection, so the Time property is among the collected
        /// arguments and client and server use the same value. Property names become the argument
        /// keys.
        /// </summary>
        protected void Execute<T>(string name, T args) where T : ServiceArguments
        {
            //we need to set time here, cause we use same time on client and on server
            args.Time = Use<ISharedController>().GetServerTimeNow();

            // collect action arguments by reflection
            var output =
                args.GetType().GetProperties()
                    .Where(ModelParser.ShouldMapProperty)
                    .ToDictionary(
                        propertyInfo => propertyInfo.Name,
                        propertyInfo => propertyInfo.GetValue(args, null)
                    );

            Use<ISharedController>().OnAction(name, output, false);
        }

    }
}
