/*
 * Data record of a service's error: the service id, code and message.
 */
using Common.Models;
using Parsing;

namespace CoreShared
{
    public class ServiceError : INotifyingEntity
    {
        public string ServiceId { get; set; }
        public ErrorCode ErrorCode { get; set; }
        public string Message { get; set; }
    }
}
