// Stand-in for the Haxe standard library for C#: Haxe's ValueType enum, the kind of a dynamic value.
namespace haxe.root
{
	public class ValueType : haxe.lang.ParamEnum
	{
		public ValueType(int index, object[] @params) : base(index, @params)
		{
		}

		public static readonly string[] __hx_constructs = new string[] { "TNull", "TInt", "TFloat", "TBool", "TObject", "TFunction", "TClass", "TEnum", "TUnknown" };

		public static readonly ValueType TNull = new ValueType(0, null);

		public static readonly ValueType TInt = new ValueType(1, null);

		public static readonly ValueType TFloat = new ValueType(2, null);

		public static readonly ValueType TBool = new ValueType(3, null);

		public static readonly ValueType TObject = new ValueType(4, null);

		public static readonly ValueType TFunction = new ValueType(5, null);

		public static ValueType TClass(System.Type c)
		{
			return new ValueType(6, new object[] { c });
		}

		public static ValueType TEnum(System.Type e)
		{
			return new ValueType(7, new object[] { e });
		}

		public static readonly ValueType TUnknown = new ValueType(8, null);

		public override string getTag()
		{
			return __hx_constructs[this.index];
		}
	}
}
