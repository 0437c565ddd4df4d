/*
 * Result of running one command: its name, hashes, parameters, changes and an optional Error. The
 * status properties all come from Error, and Release returns the held values to a factory.
 */
using Common.Models;
using Guilds.Models.Services;

namespace CoreShared
{
    public class ExecuteResult
    {
        public string Name { get; set; }
        public AJSValue Params { get; set; }
        public string Hash { get; set; }
        public string LongHash { get; set; }
        public AJSValue Changes { get; set; }
        public Error Error { get; set; }
        public ErrorCode ExecutorErrorCode { get; set; }

        /// <summary>
        /// A null Error counts as Ok; ExecutorErrorCode is a separate value and never affects this
        /// property.
        /// </summary>
        public ErrorCode ErrorCode
        {
            get
            {
                return Error == null
                    ? ErrorCode.Ok
                    : Error.ErrorCode;
            }
        }

        public bool IsOk
        {
            get { return ErrorCode.IsOk(); }
        }

        public bool IsCritical
        {
            get { return ErrorCode.IsCritical(); }
        }

        /// <summary>
        /// Params and Changes are each released only when not null, so a partly filled result can
        /// still be released.
        /// </summary>
        public void Release(IFactory factory)
        {
            if (Params != null)
            {
                factory.ReleaseObject(Params);
            }
            if (Changes != null)
            {
                factory.ReleaseObject(Changes);
            }
        }
    }
}
