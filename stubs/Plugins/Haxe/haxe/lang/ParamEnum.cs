// Stand-in for the Haxe standard library for C#: base of the generated Haxe enums (constructor index and arguments).
namespace haxe.lang
{
	public class ParamEnum
	{
		public readonly int index;

		public readonly object[] @params;

		public ParamEnum(int index, object[] @params)
		{
			this.index = index;
			this.@params = @params;
		}

		public virtual string getTag()
		{
			return "#" + this.index;
		}

		public override string ToString()
		{
			if (this.@params == null || this.@params.Length == 0)
			{
				return this.getTag();
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder(this.getTag()).Append('(');
			for (int i = 0; i < this.@params.Length; i++)
			{
				sb.Append(i > 0 ? "," : "").Append(global::haxe.root.Std.@string(this.@params[i]));
			}
			return sb.Append(')').ToString();
		}

		public override bool Equals(object obj)
		{
			ParamEnum other = obj as ParamEnum;
			if (other == null || other.GetType() != this.GetType() || other.index != this.index)
			{
				return false;
			}
			int n = this.@params == null ? 0 : this.@params.Length;
			if ((other.@params == null ? 0 : other.@params.Length) != n)
			{
				return false;
			}
			for (int i = 0; i < n; i++)
			{
				if (!Runtime.eq(this.@params[i], other.@params[i]))
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			return this.GetType().GetHashCode() ^ this.index;
		}
	}
}
