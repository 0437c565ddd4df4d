/*
 * Keeps a registry of queries by name, each a QueryExecutorRecord stored as a field of records.
 * register creates and stores a record; execute looks one up by name and runs it with the given
 * arguments, so a query must be registered before it is executed.
 */
using System;
using haxe.lang;
namespace mimevel.core
{
	public class QueryExecutor : haxe.lang.HxObject
	{
		public QueryExecutor(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public QueryExecutor()
		{
			unchecked
			{
				// Starts empty; keys are query names.
				this.records = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			}
		}
		
		
		/// <summary>
		/// Throws an Error whose message names the query when nothing is registered under name;
		/// otherwise returns what record.run gives, either the function's value or, for error-code
		/// records, "ok" or an error code.
		/// </summary>
		public virtual object execute(string name, global::haxe.root.Array args)
		{
			unchecked
			{
				global::mimevel.core.QueryExecutorRecord record = ((global::mimevel.core.QueryExecutorRecord) (global::haxe.root.Reflect.field(this.records, name)) );
				if (record == default(global::mimevel.core.QueryExecutorRecord))
				{
					throw haxe.lang.HaxeException.wrap(new global::haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Запрос ", name), " не зарегистрирован!"), default(string)));
				}
				
				return record.run(args);
			}
		}
		
		
		/// <summary>
		/// Registering a name again replaces the earlier record. The record is returned so that
		/// callers can chain ReturnsErrorCode on it.
		/// </summary>
		public global::mimevel.core.QueryExecutorRecord register(string name, object f)
		{
			unchecked
			{
				global::mimevel.core.QueryExecutorRecord item = new global::mimevel.core.QueryExecutorRecord(name, f);
				global::haxe.root.Reflect.setField(this.records, name, item);
				return item;
			}
		}
		
		
		/// <summary>
		/// Dynamic object used as a map from query name to record.
		/// </summary>
		public object records;
		
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 821774530:
					{
						this.records = @value;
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
					case 821774530:
					{
						this.records = @value;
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
					case 1352640099:
					{
						return new global::haxe.lang.Closure(this, "register", 1352640099);
					}
					
					
					case 1275922997:
					{
						return new global::haxe.lang.Closure(this, "execute", 1275922997);
					}
					
					
					case 821774530:
					{
						return this.records;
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
					case 821774530:
					{
						return global::haxe.lang.Runtime.toDouble(this.records);
					}
					
					
					default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// execute receives its own arguments as a single array in dynargs[1].
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			unchecked
			{
				switch (hash)
				{
					case 1352640099:
					{
						return this.register(global::haxe.lang.Runtime.toString(dynargs[0]), dynargs[1]);
					}
					
					
					case 1275922997:
					{
						return this.execute(global::haxe.lang.Runtime.toString(dynargs[0]), ((global::haxe.root.Array) (dynargs[1]) ));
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
				baseArr.push("records");
				base.__hx_getFields(baseArr);
			}
		}
		
	}
}
