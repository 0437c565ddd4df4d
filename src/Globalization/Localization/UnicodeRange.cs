// Character range of a language's text input: Start..End, both included.
namespace Globalization.Localization
{
    public class UnicodeRange
    {
        public UnicodeRange(int start, int end)
        {
            Start = start;
            End = end;
        }

        public int Start { get; private set; }

        public int End { get; private set; }

        public bool Contains(char c)
        {
            return c >= Start && c <= End;
        }
    }
}
