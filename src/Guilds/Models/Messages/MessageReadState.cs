/*
 * Read flag for a message; NotRead is the zero default.
 */
namespace Guilds.Models.Messages
{
    public enum MessageReadState
    {
        NotRead,
        Read
    }
}
