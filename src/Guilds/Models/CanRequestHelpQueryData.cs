/*
 * Carries an Error value alongside two integers, Count and Real.
 */
using CoreShared;
namespace Guilds.Models
{
    public class CanRequestHelpQueryData
    {
        public Error Error { get; set; }
        public int Count { get; set; }
        public int Real { get; set; }
    }
}
