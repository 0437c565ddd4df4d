/*
 * Result codes returned by the guild and library check methods, marked with EnumToLowercase. Ok is
 * the zero member, so an unset code reads as success.
 */
using Parsing.Attributes;

namespace Common.Models
{
    [EnumToLowercase]
    public enum ErrorCode
    {
        /// <summary>
        /// Ok must stay first, because default(ErrorCode) is 0.
        /// </summary>
        Ok,
        NotExecuted,
        UserNotFound,
        UserHasGuild,
        MessageNotFound,
        NotAllowed,
        NotEnoughResources,
        NoPlace,
        UserHasNoGuild,
        GuildFailedToLink,
        WrongLevel,
        WrongGuildType,
        WrongGuildId,
        WrongUserGuildId,
        AlreadyDone,
        SelfAction,
        GuildIsNotEmpty,
        GuildIsNotActive,
        BadServiceParams,
        InvalidResponseState,
        MessageExpired,
        RequestExpired,
        ItemDefinitionMissing,
        SelfRequest,
        AlreadyHelped,
        RequestCompleted,
        /// <summary>
        /// Every value is implicit, so inserting a member anywhere shifts the number of each member
        /// after it.
        /// </summary>
        Exception,
        GuildCommandExecutionNotInGuild,
        ExecutorNotFound,
        ExecutorNotCorrect,
        Critical,
        Unknown,
        RequestCooldown,
        ResourceCooldown,
        ResourceFull,
        CooldownAlreadyReleased,
        WaitTimeIsOver,
        WrongCommandId,
        MaxConflictCount,
        StorageFull,
        HashDiff,
        LimitReached,
        DragonNotFound,
        DragonIsBusy,
        DragonWrongLevel,
        NotEnoughWisdomPoints
    }
}
