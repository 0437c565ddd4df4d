/*
 * Holds one guild announcement: who wrote it, its text, and a time stored as a double.
 */
using Parsing;
using Parsing.Attributes;
using Guilds.Attributes;

namespace Guilds.Models
{
    public class Announcement 
    {
        [StateId]
        public int Id { get; set; }

        public UserId Autor { get; set; }

        public string Text { get; set; }

        public double Time { get; set; }
    }
}
