// Stand-in for the Haxe standard library for C#: a Haxe function value; type 0 returns a dynamic value, type 1 a float.
namespace haxe.lang
{
	public class Function
	{
		protected readonly int __fn_arity;

		protected readonly int __fn_type;

		public Function(int arity, int type)
		{
			this.__fn_arity = arity;
			this.__fn_type = type;
		}

		static object arg(global::haxe.root.Array dynargs, int i)
		{
			return dynargs == null ? null : dynargs[i];
		}

		static object slot(double f, object d)
		{
			return d == Runtime.undefined ? (object) f : d;
		}

		public virtual object __hx_invokeDynamic(global::haxe.root.Array dynargs)
		{
			switch (this.__fn_arity)
			{
				case 1:
					return this.__hx_invoke1_o(0.0, arg(dynargs, 0));
				case 2:
					return this.__hx_invoke2_o(0.0, arg(dynargs, 0), 0.0, arg(dynargs, 1));
				// Only arities 1 and 2 are dispatched in this stub and others throw, whereas the
				// Haxe library also provides invoke methods for zero and more arguments.
				default:
					throw HaxeException.wrap("Unsupported function arity " + this.__fn_arity);
			}
		}

		public virtual object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			if (this.__fn_type == 1)
			{
				return this.__hx_invoke1_f(__fn_float1, __fn_dyn1);
			}
			return this.__hx_invokeDynamic(new global::haxe.root.Array<object>(new object[] { slot(__fn_float1, __fn_dyn1) }));
		}

		public virtual double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			return Runtime.toDouble(this.__hx_invoke1_o(__fn_float1, __fn_dyn1));
		}

		public virtual object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			if (this.__fn_type == 1)
			{
				return this.__hx_invoke2_f(__fn_float1, __fn_dyn1, __fn_float2, __fn_dyn2);
			}
			return this.__hx_invokeDynamic(new global::haxe.root.Array<object>(new object[] { slot(__fn_float1, __fn_dyn1), slot(__fn_float2, __fn_dyn2) }));
		}

		public virtual double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			return Runtime.toDouble(this.__hx_invoke2_o(__fn_float1, __fn_dyn1, __fn_float2, __fn_dyn2));
		}
	}
}
