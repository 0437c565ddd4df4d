/*
 * Records one help given: the helper's id, the resource id and the resource count.
 */
namespace Guilds.Models
{
    public class Help
    {
        public Help()
        {
        }

        public string HelperId { get; set; }
        public string ResourceId { get; set; }
        public int ResourceCount { get; set; }
    }
}
