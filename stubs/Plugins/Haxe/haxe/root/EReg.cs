// Stand-in for the Haxe standard library for C#: Haxe's regular expression class, on System.Text.RegularExpressions.
using System.Text.RegularExpressions;

namespace haxe.root
{
	public class EReg : haxe.lang.HxObject
	{
		readonly Regex regex;

		/// <summary>
		/// opt holds Haxe's flags: i ignores case, m makes ^ and $ match at line breaks, s lets
		/// the dot match line breaks; g only matters to replacements.
		/// </summary>
		public EReg(string r, string opt)
		{
			RegexOptions options = RegexOptions.CultureInvariant;
			foreach (char c in opt)
			{
				if (c == 'i')
				{
					options |= RegexOptions.IgnoreCase;
				}
				else if (c == 'm')
				{
					options |= RegexOptions.Multiline;
				}
				else if (c == 's')
				{
					options |= RegexOptions.Singleline;
				}
			}
			this.regex = new Regex(r, options);
		}

		public virtual bool match(string s)
		{
			return this.regex.IsMatch(s);
		}
	}
}
