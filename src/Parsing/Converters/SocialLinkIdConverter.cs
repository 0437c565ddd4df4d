/*
 * Writes a SocialLinkId as its Id string and reads one back from that string with a null second
 * argument.
 */
using Guilds.Models;

namespace Parsing.Converters {
	class SocialLinkIdConverter : Converter<SocialLinkId, string> {
        public override string To(SocialLinkId modelValue)
        {
            return modelValue.Id;
        }

        public override SocialLinkId From(string serializedValue)
        {
            return new SocialLinkId(serializedValue, null);
        }
    }
}
