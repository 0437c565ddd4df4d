/*
 * Checks the time argument and passes it to getReward on the player's month daily rewards module
 * in the global context. time must be a double, int or uint when present and must compare above
 * zero. It is then converted to a double for the call. Reflection reaches execute by hash through
 * the getField and invokeField overrides.
 */
namespace mimevel.commands.first_line {
	public class GetMonthDailyRewardCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject {
		public GetMonthDailyRewardCommand(global::haxe.lang.EmptyObject empty) {
		}
		
		public GetMonthDailyRewardCommand() {
			global::mimevel.commands.first_line.GetMonthDailyRewardCommand.__hx_ctor_mimevel_commands_first_line_GetMonthDailyRewardCommand(this);
		}
		
		public static void __hx_ctor_mimevel_commands_first_line_GetMonthDailyRewardCommand(global::mimevel.commands.first_line.GetMonthDailyRewardCommand __hx_this) {
		}
		
		public virtual object mimevel_core_ICommand_cast<T_c>() {
			return this;
		}
		
		
		public virtual void execute(object args) {
			bool compEnum = global::haxe.root.Reflect.hasField(args, "time");
			bool cond = false;
			if (compEnum) {
				object value = global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true);
				// A present field of any other type, such as a string, sets cond and throws below.
				cond = !(( value is double || value is int || value is uint ));
			}
			
			if (cond) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть числом", ((string) (null) )));
			}
			
			// The comparison with 0 runs on every call; values of 0 or below throw.
			if (global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true), ((object) (((int) (0) )) )) <= 0) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть больше 0", ((string) (null) )));
			}
			
			global::haxe.root.globals.context.player.monthDailyRewards.getReward(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true)));
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			if (( hash == 1275922997 )) {
				return new global::haxe.lang.Closure(this, "execute", ((int) (1275922997) ));
			}
			
			
			return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
		}
		
		
		/// <summary>
		/// The first dynamic argument is passed through as args, and null is returned.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			if (( hash == 1275922997 )) {
				this.execute((dynargs[0]));
				
				return null;
			}
			else {
				return base.__hx_invokeField(field, hash, dynargs);
			}
		}
	}
}
