/*
 * Sets a one-time player flag in global storage after checking the time argument, and does nothing
 * more on later calls. time must be numeric when present and must compare above zero, but it is
 * not used after the checks. The flag is read through storage.get with a two-key path and written
 * through set_property with the matching dotted path. Only a stored true makes execute return
 * early.
 */
namespace mimevel.commands.first_line {
	public class FirstTimeFacebookRewardCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject {
		public FirstTimeFacebookRewardCommand(global::haxe.lang.EmptyObject empty) {
		}
		
		public FirstTimeFacebookRewardCommand() {
			global::mimevel.commands.first_line.FirstTimeFacebookRewardCommand.__hx_ctor_mimevel_commands_first_line_FirstTimeFacebookRewardCommand(this);
		}
		
		public static void __hx_ctor_mimevel_commands_first_line_FirstTimeFacebookRewardCommand(global::mimevel.commands.first_line.FirstTimeFacebookRewardCommand __hx_this) {
		}
		
		public virtual object mimevel_core_ICommand_cast<T_c>() {
			return this;
		}
		
		
		public virtual void execute(object args) {
			bool compEnum = global::haxe.root.Reflect.hasField(args, "time");
			bool cond = false;
			if (compEnum) {
				object value = global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true);
				// A field that is present but not a double, int or uint fails. An absent field
				// leaves cond false.
				cond = !(( value is double || value is int || value is uint ));
			}
			
			if (cond) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть числом", ((string) (null) )));
			}
			
			// The field is read and compared with 0, so any value of 0 or below throws.
			if (global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true), ((object) (((int) (0) )) )) <= 0) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть больше 0", ((string) (null) )));
			}
			
			// ofDynamic wraps whatever storage returns. When it returns nothing, hasValue is false
			// and the flag is treated as unset.
			global::haxe.lang.Null<bool> tmp = global::haxe.lang.Null<object>.ofDynamic<bool>(global::haxe.root.globals.context.storage.@get(new global::haxe.root.Array<object>(new object[]{((string) ("player") ), ((string) ("has_first_time_facebook_reward") )})));
			bool tmp5;
			if (tmp.hasValue) {
				bool tmp1 = tmp.value;
				tmp5 = (tmp1 == true);
			}
			else {
				tmp5 = false;
			}
			
			// Once true has been stored, every later call ends here without writing.
			if (tmp5) {
				return ;
			}
			
			string tmp2 = "player.has_first_time_facebook_reward";
			// Writing true here makes the check above return early on the next call.
			global::haxe.root.globals.context.storage.set_property(tmp2, ((object) (true) ));
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			if (( hash == 1275922997 )) {
				return new global::haxe.lang.Closure(this, "execute", ((int) (1275922997) ));
			}
			
			
			return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
		}
		
		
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
