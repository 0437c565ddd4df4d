/*
 * Describes a named executor, given as a class and a function, together with flags set through
 * chained builder methods. Each builder method only sets flags to true and returns the same
 * record, so calls can be chained in any order and combined, and none of them clears a flag. The
 * reflective overrides let the runtime read and write the same fields by name hash.
 */
using System;
using haxe.lang;
namespace mimevel.core
{
	public class ExecutorRecord : haxe.lang.HxObject
	{
		public ExecutorRecord(haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Every flag starts false; only the builder methods or the reflective setter turn one on.
		/// </summary>
		public ExecutorRecord(string name, global::System.Type executorClass, object executorFunction)
		{
			unchecked
			{
				this.name = name;
				this.executorClass = executorClass;
				this.executorFunction = executorFunction;
			}
		}
		
		
		public string name;
		
		public global::System.Type executorClass;
		
		/// <summary>
		/// Sets onlyInGuild plus the two flags Delayed sets, executesImmediatellyNotBatchable and
		/// waitsForServerExecution.
		/// </summary>
		public virtual global::mimevel.core.ExecutorRecord InGuild()
		{
			unchecked
			{
				this.onlyInGuild = true;
				this.executesImmediatellyNotBatchable = true;
				this.waitsForServerExecution = true;
				return this;
			}
		}
		
		
		/// <summary>
		/// Sets executesImmediatellyNotBatchable and waitsForServerExecution; Immediate sets only
		/// the first of these two.
		/// </summary>
		public virtual global::mimevel.core.ExecutorRecord Delayed()
		{
			unchecked
			{
				this.executesImmediatellyNotBatchable = true;
				this.waitsForServerExecution = true;
				return this;
			}
		}
		
		
		/// <summary>
		/// Touches only onlyForWorker; for example, record.Worker().Dev() ends with onlyForWorker
		/// and isDevelopmentCommand true and every other flag false.
		/// </summary>
		public virtual global::mimevel.core.ExecutorRecord Worker()
		{
			unchecked
			{
				this.onlyForWorker = true;
				return this;
			}
		}
		
		
		/// <summary>
		/// Sets Delayed's two flags plus canBeSkippedIfFailed, so Skippable().Delayed() leaves the
		/// same flags as Skippable() alone.
		/// </summary>
		public virtual global::mimevel.core.ExecutorRecord Skippable()
		{
			unchecked
			{
				this.executesImmediatellyNotBatchable = true;
				this.waitsForServerExecution = true;
				this.canBeSkippedIfFailed = true;
				return this;
			}
		}
		
		
		/// <summary>
		/// Sets executesOnServerInOwnContext without touching any other flag.
		/// </summary>
		public virtual global::mimevel.core.ExecutorRecord ServerCommand()
		{
			unchecked
			{
				this.executesOnServerInOwnContext = true;
				return this;
			}
		}
		
		
		public virtual global::mimevel.core.ExecutorRecord Dev()
		{
			unchecked
			{
				this.isDevelopmentCommand = true;
				return this;
			}
		}
		
		
		/// <summary>
		/// Unlike Delayed, leaves waitsForServerExecution as it was.
		/// </summary>
		public virtual global::mimevel.core.ExecutorRecord Immediate()
		{
			unchecked
			{
				this.executesImmediatellyNotBatchable = true;
				return this;
			}
		}
		
		
		public bool onlyInGuild;
		
		public bool executesOnServerInOwnContext;
		
		public bool isDevelopmentCommand;
		
		public bool executesImmediatellyNotBatchable;
		
		public bool canBeSkippedIfFailed;
		
		public bool onlyForWorker;
		
		/// <summary>
		/// Untyped so that any function value fits; it is also the only field the float accessors
		/// can write.
		/// </summary>
		public object executorFunction;
		
		public bool waitsForServerExecution;
		
		/// <summary>
		/// Bool fields are converted with Runtime.toBool and name with Runtime.toString; unmatched
		/// hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1029907803:
					{
						this.onlyForWorker = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					}
					
					
					case 1894235287:
					{
						this.canBeSkippedIfFailed = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					}
					
					
					case 764871751:
					{
						this.executesImmediatellyNotBatchable = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					}
					
					
					case 622712666:
					{
						this.isDevelopmentCommand = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					}
					
					
					case 529374382:
					{
						this.executesOnServerInOwnContext = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					}
					
					
					case 219807618:
					{
						this.onlyInGuild = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					}
					
					
					case 1262601034:
					{
						this.waitsForServerExecution = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					}
					
					
					case 1658478475:
					{
						this.executorFunction = @value;
						return @value;
					}
					
					
					case 1450036709:
					{
						this.executorClass = ((global::System.Type) (@value) );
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
		
		
		/// <summary>
		/// executorFunction is the only field here that accepts a double; the others are typed
		/// bool, string or Type.
		/// </summary>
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
		
		
		/// <summary>
		/// Builder method names give closures bound to this record; field names give current
		/// values.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1908667345:
					{
						return new global::haxe.lang.Closure(this, "Immediate", 1908667345);
					}
					
					
					case 3404213:
					{
						return new global::haxe.lang.Closure(this, "Dev", 3404213);
					}
					
					
					case 331467944:
					{
						return new global::haxe.lang.Closure(this, "ServerCommand", 331467944);
					}
					
					
					case 1609188107:
					{
						return new global::haxe.lang.Closure(this, "Skippable", 1609188107);
					}
					
					
					case 2117248158:
					{
						return new global::haxe.lang.Closure(this, "Worker", 2117248158);
					}
					
					
					case 1568636546:
					{
						return new global::haxe.lang.Closure(this, "Delayed", 1568636546);
					}
					
					
					case 100253550:
					{
						return new global::haxe.lang.Closure(this, "InGuild", 100253550);
					}
					
					
					case 1029907803:
					{
						return this.onlyForWorker;
					}
					
					
					case 1894235287:
					{
						return this.canBeSkippedIfFailed;
					}
					
					
					case 764871751:
					{
						return this.executesImmediatellyNotBatchable;
					}
					
					
					case 622712666:
					{
						return this.isDevelopmentCommand;
					}
					
					
					case 529374382:
					{
						return this.executesOnServerInOwnContext;
					}
					
					
					case 219807618:
					{
						return this.onlyInGuild;
					}
					
					
					case 1262601034:
					{
						return this.waitsForServerExecution;
					}
					
					
					case 1658478475:
					{
						return this.executorFunction;
					}
					
					
					case 1450036709:
					{
						return this.executorClass;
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
		
		
		/// <summary>
		/// The builders take no arguments, so dynargs is ignored and the record itself is returned
		/// for chaining.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			unchecked
			{
				switch (hash)
				{
					case 1908667345:
					{
						return this.Immediate();
					}
					
					
					case 3404213:
					{
						return this.Dev();
					}
					
					
					case 331467944:
					{
						return this.ServerCommand();
					}
					
					
					case 1609188107:
					{
						return this.Skippable();
					}
					
					
					case 2117248158:
					{
						return this.Worker();
					}
					
					
					case 1568636546:
					{
						return this.Delayed();
					}
					
					
					case 100253550:
					{
						return this.InGuild();
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Adds this class's field names ahead of those the base class adds.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("onlyForWorker");
				baseArr.push("canBeSkippedIfFailed");
				baseArr.push("executesImmediatellyNotBatchable");
				baseArr.push("isDevelopmentCommand");
				baseArr.push("executesOnServerInOwnContext");
				baseArr.push("onlyInGuild");
				baseArr.push("waitsForServerExecution");
				baseArr.push("executorFunction");
				baseArr.push("executorClass");
				baseArr.push("name");
				base.__hx_getFields(baseArr);
			}
		}
		
	}
}
