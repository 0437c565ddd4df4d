/*
 * Wraps one query function and runs it with an argument array, calling it with no this object. By
 * default run returns the function's result and lets exceptions through; after ReturnsErrorCode it
 * reports the outcome as a value instead, "ok" on success or the error_code of a thrown Error.
 */
using System;
using haxe.lang;
namespace mimevel.core
{
	public class QueryExecutorRecord : haxe.lang.HxObject
	{
		public QueryExecutorRecord(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public QueryExecutorRecord(string name, object executorFunction)
		{
			unchecked
			{
				this.name = name;
				this.executorFunction = executorFunction;
			}
		}
		
		
		public string name;
		
		/// <summary>
		/// With error codes on, a function that returns 5 gives "ok", one that throws an Error
		/// gives that Error's error_code, and one that throws any other value has it rethrown.
		/// </summary>
		public virtual object run(global::haxe.root.Array args)
		{
			unchecked
			{
				if (this.returnsErrorCode)
				{
					try
					{
						// The function's own return value is discarded in this mode.
						global::haxe.root.Reflect.callMethod(default(object), this.executorFunction, args);
					}
					catch (global::System.Exception caughtException)
					{
						// Stores the caught exception in the runtime's exception slot before
						// inspecting it.
						haxe.lang.Exceptions.exception = caughtException;
						object caught = caughtException;
						// Thrown values that are not .NET exceptions arrive wrapped in
						// HaxeException, so the thrown value is unwrapped before the type check.
						if (caught is haxe.lang.HaxeException)
						{
							caught = ((haxe.lang.HaxeException) (caughtException) ).obj;
						}
						
						if (caught is global::haxe.root.Error)
						{
							global::haxe.root.Error e = ((global::haxe.root.Error) (caught) );
							
							return e.error_code;
						}
						else
						{
							// A bare throw rethrows with the original stack trace.
							throw;
						}
						
					}
					
					
					return "ok";
				}
				
				// Without error codes, any exception from the function reaches the caller.
				return global::haxe.root.Reflect.callMethod(default(object), this.executorFunction, args);
			}
		}
		
		
		/// <summary>
		/// Returns this so it can be chained straight after QueryExecutor.register.
		/// </summary>
		public virtual global::mimevel.core.QueryExecutorRecord ReturnsErrorCode()
		{
			unchecked
			{
				this.returnsErrorCode = true;
				return this;
			}
		}
		
		
		public bool returnsErrorCode;
		
		public object executorFunction;
		
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 612386514:
					{
						this.returnsErrorCode = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					}
					
					
					case 1658478475:
					{
						this.executorFunction = @value;
						return @value;
					}
					
					
					case 1224700491:
					{
						this.name = global::haxe.lang.Runtime.toString(@value);
						return @value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, @value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1658478475:
					{
						this.executorFunction = @value;
						return @value;
					}
					
					
					default:
					{
						return base.__hx_setField_f(field, hash, @value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1048257266:
					{
						return new global::haxe.lang.Closure(this, "ReturnsErrorCode", 1048257266);
					}
					
					
					case 5695307:
					{
						return new global::haxe.lang.Closure(this, "run", 5695307);
					}
					
					
					case 612386514:
					{
						return this.returnsErrorCode;
					}
					
					
					case 1658478475:
					{
						return this.executorFunction;
					}
					
					
					case 1224700491:
					{
						return this.name;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1658478475:
					{
						return global::haxe.lang.Runtime.toDouble(this.executorFunction);
					}
					
					
					default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}
					
				}
				
			}
		}
		
		
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			unchecked
			{
				switch (hash)
				{
					case 1048257266:
					{
						return this.ReturnsErrorCode();
					}
					
					
					case 5695307:
					{
						return this.run(((global::haxe.root.Array) (dynargs[0]) ));
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
			}
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("returnsErrorCode");
				baseArr.push("executorFunction");
				baseArr.push("name");
				base.__hx_getFields(baseArr);
			}
		}
		
	}
}
