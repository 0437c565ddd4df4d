/*
 * Dispatches the "switch_ruin" command as a one-argument function object. It unwraps the argument,
 * checks that an executor is registered, and enforces the record's guild-only flag against the
 * current player. It then runs either the executor class or the stored executor function and logs
 * which one ran. A record with neither throws, and a successful run returns null.
 */
using System;

using haxe.lang;
namespace mimevel.modules{
	public class Map___hx_ctor_mimevel_modules_Map_63__Fun : global::haxe.lang.Function {
		
		public Map___hx_ctor_mimevel_modules_Map_63__Fun() : base(1, 0) {
		}
		
		
		public static global::mimevel.modules.Map___hx_ctor_mimevel_modules_Map_63__Fun __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			// When the dynamic slot holds the undefined marker, the argument arrived in the
			// numeric slot, so the double is boxed instead.
			object args = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1);
			if (! (global::mimevel.core.Executors.isRegistered("switch_ruin"))) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error((("Для данного типа " + ((object) ("switch_ruin"))) + " не установлен исполнитель!"), "guild_command_execution_not_in_guild"));
			}
			
			
			// Read only after the registration check, so an unregistered type fails with its own
			// error first.
			global::mimevel.core.ExecutorRecord record = ((global::mimevel.core.ExecutorRecord) (global::haxe.lang.Runtime.getField(global::mimevel.core.Executors.instance.classBindings, "switch_ruin", 1595323347, false)) );
			if (record.onlyInGuild) {
				bool _g = false;
				
				
				 
				{
					_g = ! (global::haxe.root.globals.context.player.guild.isInGuild());
				}
				
				
				
				
				if (_g) {
					throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error((("Попытка выполнения команды " + ((object) ("switch_ruin"))) + " не в гильдии"), "guild_command_execution_not_in_guild"));
				}
				
			}
			
			
			// A class wins over a function when both are set.
			if (! (global::haxe.lang.Runtime.refEq(record.executorClass, default(object)))) {
				 ((global::mimevel.core.ICommandExecutor) (global::mimevel.core.Executors.instance.getExecutor("switch_ruin")) ).execute(args);
				global::haxe.root.globals.context.env.log((("execute class " + ((object) ("switch_ruin"))).ToString())) ;
			}
			else if (! (global::haxe.lang.Runtime.refEq(((global::haxe.lang.Function) (global::haxe.lang.Runtime.getField(record, "executorFunction", 1132197704, true)) ), default(object)))) {
				 // The function is called with a null target and a one-element array holding the
				 // unwrapped argument.
				 global::haxe.root.Reflect.callMethod(default(object), ((global::haxe.lang.Function) (global::haxe.lang.Runtime.getField(record, "executorFunction", 1132197704, true)) ), new global::haxe.root.Array<object>(new object[]{args}));
				global::haxe.root.globals.context.env.log((("execute func " + ((object) ("switch_ruin"))).ToString())) ;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error((("Для данного типа " + ((object) ("switch_ruin"))) + " некорректная запись!"), "executor_not_found"));
			}
			
			return default(object);
		}
		
		
	}
}
