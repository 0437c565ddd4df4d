/*
 * Writes a UserId as its HybridId string and reads one back by passing the string to UserId's
 * constructor.
 */
using Guilds.Models;

namespace Parsing.Converters
{
    class UserIdConverter : Converter<UserId, string>
    {
        public override string To(UserId modelValue)
        {
            return modelValue.HybridId;
        }

        public override UserId From(string serializedValue)
        {
            return new UserId(serializedValue);
        }
    }
}
