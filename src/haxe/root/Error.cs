// Error class: the value commands throw, with a message and an error code.
namespace haxe.root
{
	public class Error : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Leaves every field at its default value: null for the strings and 0 for line and column.
		/// </summary>
		public Error(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// line and column stay 0 unless they are set later.
		/// </summary>
		public Error(string message, string error_code)
		{
			this.message = message;
			this.error_code = error_code;
		}
		
		
		public string message;
		
		public int line;
		
		public int column;
		
		public string error_code;
		
		public override string ToString()
		{
			// With code "bad" and message "x" this gives "bad: x"; with a null code, only the
			// message.
			return ( (this.error_code == null) ? this.message : (this.error_code + ": " + this.message) );
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			// Each case returns one of the four fields; an unknown hash goes to the base.
			switch (hash)
			{
				case 437335495:
				{
					return this.message;
				}
				
				case 1202919412:
				{
					return this.line;
				}
				
				case 1183534806:
				{
					return this.column;
				}
				
				case 1454132292:
				{
					return this.error_code;
				}
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}
		
		
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties)
		{
			switch (hash)
			{
				case 437335495:
				{
					// The incoming value is converted by the runtime before it is stored, but the
					// original value is what gets returned.
					this.message = global::haxe.lang.Runtime.toString(@value);
					return @value;
				}
				
				case 1202919412:
				{
					// line and column are converted to int.
					this.line = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				case 1183534806:
				{
					this.column = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				case 1454132292:
				{
					this.error_code = global::haxe.lang.Runtime.toString(@value);
					return @value;
				}
				
				default:
				{
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			// Lists this class's field names first, then lets the base add its own.
			baseArr.push("error_code");
			baseArr.push("column");
			baseArr.push("line");
			baseArr.push("message");
			base.__hx_getFields(baseArr);
		}
		
	}
}
