// Stand-in for the Haxe standard library for C#: Haxe's Std (string forms and number parsing).
using System.Globalization;

namespace haxe.root
{
	public static class Std
	{
		public static string @string(object s)
		{
			if (s == null)
			{
				return "null";
			}
			if (s is bool)
			{
				return (bool) s ? "true" : "false";
			}
			System.Type t = s as System.Type;
			if (t != null)
			{
				return t.FullName;
			}
			System.IFormattable f = s as System.IFormattable;
			if (f != null)
			{
				return f.ToString(null, CultureInfo.InvariantCulture);
			}
			return s.ToString();
		}

		/// <summary>
		/// Reads an optional sign and the leading decimal (or 0x hexadecimal) digits after any
		/// whitespace; null when there are none. "12px" gives 12.
		/// </summary>
		public static haxe.lang.Null<int> parseInt(string x)
		{
			if (x == null)
			{
				return default(haxe.lang.Null<int>);
			}
			int i = 0;
			while (i < x.Length && char.IsWhiteSpace(x[i]))
			{
				i++;
			}
			bool negative = i < x.Length && x[i] == '-';
			if (i < x.Length && (x[i] == '-' || x[i] == '+'))
			{
				i++;
			}
			bool hex = i + 1 < x.Length && x[i] == '0' && (x[i + 1] == 'x' || x[i + 1] == 'X');
			if (hex)
			{
				i += 2;
			}
			long value = 0;
			int start = i;
			for (; i < x.Length; i++)
			{
				int digit = hex ? System.Uri.IsHexDigit(x[i]) ? System.Uri.FromHex(x[i]) : -1 : (x[i] >= '0' && x[i] <= '9' ? x[i] - '0' : -1);
				if (digit < 0)
				{
					break;
				}
				value = unchecked(value * (hex ? 16 : 10) + digit);
			}
			if (i == start)
			{
				return default(haxe.lang.Null<int>);
			}
			return new haxe.lang.Null<int>(unchecked((int) (negative ? -value : value)), true);
		}

		/// <summary>
		/// Reads the leading number of x ("3.5kg" gives 3.5); NaN when there is none.
		/// </summary>
		public static double parseFloat(string x)
		{
			if (x == null)
			{
				return double.NaN;
			}
			string s = x.TrimStart();
			for (int end = s.Length; end > 0; end--)
			{
				double d;
				string part = s.Substring(0, end);
				if (part.IndexOfAny(new char[] { ' ', ',' }) < 0 && double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				{
					return d;
				}
			}
			return double.NaN;
		}
	}
}
