/*
 * Checks a dynamic argument object for a dragon-feeding request and passes its item id and time to
 * the dragons module on the shared global context. execute runs its checks in a fixed order:
 * item_id present, item_id integral, item_id above zero, time numeric when present, time above
 * zero. The first check that fails throws a wrapped Error whose message starts with the field
 * path. The __hx_getField and __hx_invokeField overrides let runtime reflection reach execute by
 * field hash, and every other field goes to the base object.
 */
namespace mimevel.commands.first_line {
	public class FeedDragonCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject {
		public FeedDragonCommand(global::haxe.lang.EmptyObject empty) {
		}
		
		/// <summary>
		/// The static constructor helper it calls has an empty body, so this command holds no state
		/// of its own.
		/// </summary>
		public FeedDragonCommand() {
			global::mimevel.commands.first_line.FeedDragonCommand.__hx_ctor_mimevel_commands_first_line_FeedDragonCommand(this);
		}
		
		public static void __hx_ctor_mimevel_commands_first_line_FeedDragonCommand(global::mimevel.commands.first_line.FeedDragonCommand __hx_this) {
		}
		
		public virtual object mimevel_core_ICommand_cast<T_c>() {
			return this;
		}
		
		
		public virtual void execute(object args) {
			if (!(global::haxe.root.Reflect.hasField(args, "item_id"))) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.item_id: Отсутствует обязательное поле : item_id", ((string) (null) )));
			}
			
			// The value is read once here for the type check; the checks below read the field
			// again.
			object value = global::haxe.lang.Runtime.getField(args, "item_id", ((int) (1602280135) ), true);
			// A value counts as integral through either the int checks or the whole-number test
			// below. So 3 and 3.0 pass, while 3.5, a string or null set cond1 and throw.
			bool isInt = ( value is int || value is uint || global::haxe.lang.Runtime.isInt(value) );
			bool cond1 = false;
			if (!(isInt)) {
				bool isNumber = ( value is double || value is int || value is uint );
				cond1 = !(( isNumber && global::haxe.lang.Runtime.toDouble(value) % 1 == 0 ));
			}
			
			if (cond1) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.item_id: Значение должно быть целым", ((string) (null) )));
			}
			
			// item_id is read again and cast to int before it is compared with 0. Zero and
			// negative ids are rejected, so 1 is the smallest id accepted.
			if (global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(args, "item_id", ((int) (1602280135) ), true)) )) ), ((object) (((int) (0) )) )) <= 0) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.item_id: Значение должно быть больше 0", ((string) (null) )));
			}
			
			// time is optional only for the type check: when it is absent, cond2 stays false. The
			// comparison with 0 below still reads the field whether or not it is present.
			bool compEnum1 = global::haxe.root.Reflect.hasField(args, "time");
			bool cond2 = false;
			if (compEnum1) {
				object value1 = global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true);
				cond2 = !(( value1 is double || value1 is int || value1 is uint ));
			}
			
			if (cond2) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть числом", ((string) (null) )));
			}
			
			if (global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true), ((object) (((int) (0) )) )) <= 0) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть больше 0", ((string) (null) )));
			}
			
			// item_id is passed as an int and time as a double, the same values the checks above
			// accepted.
			global::haxe.root.globals.context.map.dragons.feed_dragon(((int) (global::haxe.lang.Runtime.getField_f(args, "item_id", ((int) (1602280135) ), true)) ), global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true)));
		}
		
		
		/// <summary>
		/// Dispatch is by the numeric hash rather than the name. The hash that matches execute
		/// returns a closure over this instance.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			if (( hash == 1275922997 )) {
				return new global::haxe.lang.Closure(this, "execute", ((int) (1275922997) ));
			}
			
			
			return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
		}
		
		
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			if (( hash == 1275922997 )) {
				// The first dynamic argument becomes args, and null is returned because execute
				// has no result.
				this.execute((dynargs[0]));
				
				return null;
			}
			else {
				return base.__hx_invokeField(field, hash, dynargs);
			}
		}
	}
}
