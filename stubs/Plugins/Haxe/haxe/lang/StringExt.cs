// Stand-in for the Haxe standard library for C#: the Haxe String methods on .NET strings.
namespace haxe.lang
{
	public static class StringExt
	{
		public static int indexOf(string me, string str, Null<int> startIndex)
		{
			int start = startIndex.hasValue ? startIndex.value : 0;
			if (start < 0)
			{
				start = 0;
			}
			if (start > me.Length)
			{
				return -1;
			}
			return me.IndexOf(str, start, System.StringComparison.Ordinal);
		}

		public static global::haxe.root.Array<object> split(string me, string delimiter)
		{
			string[] parts;
			if (delimiter.Length == 0)
			{
				parts = new string[me.Length];
				for (int i = 0; i < me.Length; i++)
				{
					parts[i] = me.Substring(i, 1);
				}
			}
			else
			{
				parts = me.Split(new string[] { delimiter }, System.StringSplitOptions.None);
			}
			object[] native = new object[parts.Length];
			System.Array.Copy(parts, native, parts.Length);
			return new global::haxe.root.Array<object>(native);
		}
	}
}
