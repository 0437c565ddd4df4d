// Shared-logic bridge: the C# face (ISharedContext) of the shared logic's
// context, with values passed as AJSValue.
using System;
using Common.Models;
using HaxeFactory;

namespace CoreShared
{
    public class SharedContext : ISharedContext
    {
        /// <summary>
        /// Every member forwards to this context. Parameters are converted with HaxeHelper.ToHaxe,
        /// and raw results are wrapped in HaxeValue.
        /// </summary>
        private readonly SharedLogic.IContext _context;

        public SharedContext(SharedLogic.IContext context)
        {
            _context = context;
        }

        public ExecuteResult Execute(string name, AJSValue _params)
        {
            // Execute and TryExecute differ only in the context method they call. Both pass null
            // as the third argument and build their result through ToResult with the original
            // parameters.
            return ToResult(name, _params, _context.execute(name, HaxeHelper.ToHaxe(_params), null));
        }

        public ExecuteResult TryExecute(string name, AJSValue @params)
        {
            return ToResult(name, @params, _context.tryExecute(name, HaxeHelper.ToHaxe(@params), null));
        }

        private static ExecuteResult ToResult(string name, AJSValue @params, object result)
        {
            // hash and long_hash are read without a check. changes and error are checked first and
            // stay null when absent, so a null Error means the call reported none.
            HaxeValue value = new HaxeValue(result);
            return new ExecuteResult
            {
                Name = name,
                Params = @params,
                Hash = value["hash"].AsString,
                LongHash = value["long_hash"].AsString,
                Changes = value.HasProperty("changes") ? value["changes"] : null,
                Error = value.HasProperty("error") ? ToError(value["error"].As<haxe.root.Error>()) : null
            };
        }

        /// <summary>The error's code by name ("dragon_not_found" is DragonNotFound); Unknown when it has none.</summary>
        public static Error ToError(haxe.root.Error error)
        {
            ErrorCode code;
            // A null code, or one that matches no name, gives Unknown. Type always keeps the raw
            // code text, including codes that fell back to Unknown.
            if (error.error_code == null || !Enum.TryParse(error.error_code.Replace("_", ""), true, out code))
                code = ErrorCode.Unknown;
            return new Error { Message = error.message, Line = error.line, Column = error.column, ErrorCode = code, Type = error.error_code };
        }

        public AJSValue HandleServerResponse(AJSValue param)
        {
            return new HaxeValue(_context.handle_server_response(HaxeHelper.ToHaxe(param)));
        }

        public void Reset()
        {
            _context.resetStorage();
        }

        public AJSValue Query(string name, AJSValue args)
        {
            return new HaxeValue(_context.query(name, HaxeHelper.ToHaxe(args)));
        }

        /// <summary>
        /// group: the JSON text of the player's groups (group to definitions patch), or one group id
        /// that names its patch.
        /// </summary>
        public void SetGroup(string group)
        {
            object groups = null;
            // A null or empty group sends null to updateGroup. Text starting with "{" after
            // leading spaces is parsed as JSON. Anything else is passed to DataStorage.record as a
            // two-item array holding the id twice.
            if (!string.IsNullOrEmpty(group))
                groups = group.TrimStart().StartsWith("{") ? HaxeHelper.FromJson(group) : mimevel.core.DataStorage.record(new object[] { group, group });
            _context.updateGroup(groups);
        }

        /// <summary>
        /// This check and the four after it return the context's answer unchanged.
        /// </summary>
        public bool IsDelayedCommand(string name)
        {
            return _context.isDelayedCommand(name);
        }

        public bool IsSkippableCommand(string name)
        {
            return _context.isSkippableCommand(name);
        }

        public bool IsSkippableService(string serviceId)
        {
            return _context.isSkippableService(serviceId);
        }

        public bool IsImmediateCommand(string name)
        {
            return _context.isImmediateCommand(name);
        }

        public string GetUseServiceCommandName(string serviceName)
        {
            return _context.getUseServiceCommandName(serviceName);
        }
    }
}
