/*
 * Five request lifecycle states; Pending is the zero default.
 */
namespace Guilds.Models.Requests
{
    public enum RequestState
    {
        Pending,
        Accepted,
        Rejected,
        AutoRejected,
        Unavailable
    }
}
