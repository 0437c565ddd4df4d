/*
 * Groups extension helpers on ErrorCode with the abstract base for service argument objects. The
 * helpers test for Ok, pick between two codes, classify a code as critical and build title and
 * text keys from the snake-cased code name; ServiceArguments carries a Time value and prints
 * itself as serialized text.
 */
using System;
using Common.Models;
using Guilds.Parsing;
using Newtonsoft.Json;
using Utils;

namespace Guilds.Models.Services
{
    public static class EnumsExtensions
    {
        public static Boolean IsOk( this ErrorCode errorCode )
        {
            return errorCode == ErrorCode.Ok;
        }

        /// <summary>
        /// Returns the first code when it is Ok and the second otherwise: Or(Ok, X) gives Ok, while
        /// Or(E1, E2) gives E2.
        /// </summary>
        public static ErrorCode Or( this ErrorCode errorCode1, ErrorCode errorCode2 )
        {
            if ( !errorCode1.IsOk() )
                return errorCode2;
            return errorCode1;
        }

        public static Boolean IsCritical( this ErrorCode errorCode )
        {
            ErrorCode[] criticalErrors =
                {
                    ErrorCode.ItemDefinitionMissing,
                    ErrorCode.InvalidResponseState,
                    ErrorCode.BadServiceParams,
                    ErrorCode.Exception,
                    ErrorCode.GuildCommandExecutionNotInGuild,
                    ErrorCode.ExecutorNotFound,
                    ErrorCode.ExecutorNotCorrect,
                    ErrorCode.Unknown,
                    ErrorCode.Critical,
                    ErrorCode.WrongCommandId
                };

            // Codes not in this list, Ok included, are not critical.
            return Array.IndexOf( criticalErrors, errorCode ) >= 0;
        }

        public static String Title( this ErrorCode errorCode ) { return "error_" + errorCode.ToString().ToSnakeCase() + "_title"; }

        public static String Text( this ErrorCode errorCode ) { return "error_" + errorCode.ToString().ToSnakeCase() + "_text"; }
    }

    public abstract class ServiceArguments
    {
        protected ServiceArguments() { }

        /// <summary>
        /// Time of creation. Use it if you want your commands to be ordered properly.
        /// </summary>
        public Double Time { get; set; }

        public override String ToString()
        {
            // Formatting.None keeps the output on one line without indentation.
            return this.Serialize( Formatting.None );
        }
    }
}
