/*
 * Checks the time argument and then calls sellDeferredReward on the player's resources from the
 * global context. time must be numeric when present and must compare above zero. It is not passed
 * on, so the call takes no input from args. Reflection reaches execute through the hash dispatch
 * in __hx_getField and __hx_invokeField.
 */
namespace mimevel.commands.first_line {
	public class GetDeferredRewardCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject {
		public GetDeferredRewardCommand(global::haxe.lang.EmptyObject empty) {
		}
		
		public GetDeferredRewardCommand() {
			global::mimevel.commands.first_line.GetDeferredRewardCommand.__hx_ctor_mimevel_commands_first_line_GetDeferredRewardCommand(this);
		}
		
		public static void __hx_ctor_mimevel_commands_first_line_GetDeferredRewardCommand(global::mimevel.commands.first_line.GetDeferredRewardCommand __hx_this) {
		}
		
		public virtual object mimevel_core_ICommand_cast<T_c>() {
			return this;
		}
		
		
		public virtual void execute(object args) {
			bool compEnum = global::haxe.root.Reflect.hasField(args, "time");
			bool cond = false;
			if (compEnum) {
				object value = global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true);
				// Only a present, non-numeric value sets cond. When the field is absent, only the
				// comparison below looks at it.
				cond = !(( value is double || value is int || value is uint ));
			}
			
			if (cond) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть числом", ((string) (null) )));
			}
			
			// A time of 0 or below throws before any player state changes.
			if (global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true), ((object) (((int) (0) )) )) <= 0) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть больше 0", ((string) (null) )));
			}
			
			// Runs only after both checks pass. Any effect on the player comes from the resources
			// module.
			global::haxe.root.globals.context.player.resources.sellDeferredReward();
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			if (( hash == 1275922997 )) {
				return new global::haxe.lang.Closure(this, "execute", ((int) (1275922997) ));
			}
			
			
			return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
		}
		
		
		/// <summary>
		/// The dynamic call forwards its first argument as args and returns null.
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
