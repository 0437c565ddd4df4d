/*
 * Takes the result of a guild service operation, checks its arguments, and hands it to the guild
 * handler registered for its service id. The static constructor fills a Services table with seven
 * service ids, each bound to a receive method on the player's guild object. execute checks every
 * argument field, then treats the call in one of two ways. If the result has a positive
 * expires_date that time has already reached, it only calls env.useService. Otherwise it calls
 * services.use_result, then env.useService, then logs the args. canExecute asks the same table
 * whether a service id is registered.
 */
namespace mimevel.commands.first_line {
	public class Guild_UseGuildServiceResultCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject {
		public Guild_UseGuildServiceResultCommand(global::haxe.lang.EmptyObject empty) {
		}
		
		public Guild_UseGuildServiceResultCommand() {
			global::mimevel.commands.first_line.Guild_UseGuildServiceResultCommand.__hx_ctor_mimevel_commands_first_line_Guild_UseGuildServiceResultCommand(this);
		}
		
		public static void __hx_ctor_mimevel_commands_first_line_Guild_UseGuildServiceResultCommand(global::mimevel.commands.first_line.Guild_UseGuildServiceResultCommand __hx_this) {
			// Each closure holds the guild object present on the context at construction time.
			// Each registration is chained with NotifyOnFail.
			__hx_this.services = new Services();
			__hx_this.services.add_function(((string) ("guild_create") ), new global::haxe.lang.Closure(global::haxe.root.globals.context.player.guild, "receiveCreateGuild", ((int) (1133052916) ))).NotifyOnFail();
			__hx_this.services.add_function(((string) ("guild_joinOpen") ), new global::haxe.lang.Closure(global::haxe.root.globals.context.player.guild, "receiveJoinOpenGuild", ((int) (1655852124) ))).NotifyOnFail();
			__hx_this.services.add_function(((string) ("guild_respondInvite") ), new global::haxe.lang.Closure(global::haxe.root.globals.context.player.guild, "receiveRespondInvite", ((int) (1959352603) ))).NotifyOnFail();
			__hx_this.services.add_function(((string) ("guild_respondRequest") ), new global::haxe.lang.Closure(global::haxe.root.globals.context.player.guild, "receiveRespondRequestEntry", ((int) (1168956277) ))).NotifyOnFail();
			__hx_this.services.add_function(((string) ("guild_kick") ), new global::haxe.lang.Closure(global::haxe.root.globals.context.player.guild, "receiveKick", ((int) (2054525769) ))).NotifyOnFail();
			__hx_this.services.add_function(((string) ("guild_leave") ), new global::haxe.lang.Closure(global::haxe.root.globals.context.player.guild, "receiveLeaveGuild", ((int) (1270177023) ))).NotifyOnFail();
			__hx_this.services.add_function(((string) ("guild_remove") ), new global::haxe.lang.Closure(global::haxe.root.globals.context.player.guild, "receiveRemoveGuild", ((int) (406956460) ))).NotifyOnFail();
		}
		
		public virtual object mimevel_core_ICommand_cast<T_c>() {
			return this;
		}
		
		
		/// <summary>
		/// Filled only by the static constructor or by __hx_setField. The EmptyObject constructor
		/// leaves it null, so execute and canExecute need it set first.
		/// </summary>
		public Services services;
		
		public virtual void execute(object args) {
			// client_params only has to be present; its content is not checked here.
			if (!(global::haxe.root.Reflect.hasField(args, "client_params"))) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.client_params: Отсутствует обязательное поле : client_params", ((string) (null) )));
			}
			
			// executor_error_code is optional, but when present it must be a string.
			if (global::haxe.root.Reflect.hasField(args, "executor_error_code") && !(global::haxe.lang.Runtime.getField(args, "executor_error_code", ((int) (1262999280) ), true) is string)) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.executor_error_code: Значение должно быть строкой", ((string) (null) )));
			}
			
			if (!(global::haxe.root.Reflect.hasField(args, "operation_id"))) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.operation_id: Отсутствует обязательное поле : operation_id", ((string) (null) )));
			}
			
			// operation_id follows the same integral rule as other ids: 7 and 7.0 pass, while 7.5
			// throws.
			object value2 = global::haxe.lang.Runtime.getField(args, "operation_id", ((int) (1643757619) ), true);
			bool isInt = ( value2 is int || value2 is uint || global::haxe.lang.Runtime.isInt(value2) );
			bool cond2 = false;
			if (!(isInt)) {
				bool isNumber = ( value2 is double || value2 is int || value2 is uint );
				cond2 = !(( isNumber && global::haxe.lang.Runtime.toDouble(value2) % 1 == 0 ));
			}
			
			if (cond2) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.operation_id: Значение должно быть целым", ((string) (null) )));
			}
			
			if (!(global::haxe.root.Reflect.hasField(args, "result"))) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.result: Отсутствует обязательное поле : result", ((string) (null) )));
			}
			
			// result was required above; here its nested expires_date is checked only when
			// present.
			bool compEnum4 = global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(args, "result", ((int) (142895325) ), true), "expires_date");
			bool cond3 = false;
			if (compEnum4) {
				object value4 = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(args, "result", ((int) (142895325) ), true), "expires_date", ((int) (1330554329) ), true);
				bool isInt1 = ( value4 is int || value4 is uint || global::haxe.lang.Runtime.isInt(value4) );
				// cond3 can only become true when expires_date is present and neither int-like nor
				// a whole-number double.
				if (!(isInt1)) {
					bool isNumber1 = ( value4 is double || value4 is int || value4 is uint );
					cond3 = !(( isNumber1 && global::haxe.lang.Runtime.toDouble(value4) % 1 == 0 ));
				}
				
			}
			
			if (cond3) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.result.expires_date: Значение должно быть целым", ((string) (null) )));
			}
			
			// type_id inside result is optional but must be a string when present.
			if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(args, "result", ((int) (142895325) ), true), "type_id") && !(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(args, "result", ((int) (142895325) ), true), "type_id", ((int) (2027188096) ), true) is string)) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.result.type_id: Значение должно быть строкой", ((string) (null) )));
			}
			
			if (!(global::haxe.root.Reflect.hasField(args, "service_id"))) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.service_id: Отсутствует обязательное поле : service_id", ((string) (null) )));
			}
			
			// service_id is required and must be a string, because it is later passed to
			// env.useService as a string.
			if (!(global::haxe.lang.Runtime.getField(args, "service_id", ((int) (2101159141) ), true) is string)) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.service_id: Значение должно быть строкой", ((string) (null) )));
			}
			
			bool compEnum6 = global::haxe.root.Reflect.hasField(args, "time");
			bool cond5 = false;
			if (compEnum6) {
				object value7 = global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true);
				cond5 = !(( value7 is double || value7 is int || value7 is uint ));
			}
			
			if (cond5) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть числом", ((string) (null) )));
			}
			
			if (global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true), ((object) (((int) (0) )) )) <= 0) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть больше 0", ((string) (null) )));
			}
			
			// Expired branch. expires_date must be non-null, must compare above 0, and time must
			// be at or past it. For example, with expires_date 1000, a time of 1200 takes this
			// branch and a time of 900 does not. An expires_date of 0 never takes it.
			if (global::haxe.lang.Null<object>.ofDynamic<int>(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(args, "result", ((int) (142895325) ), true), "expires_date", ((int) (1330554329) ), true)).hasValue && global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(args, "result", ((int) (142895325) ), true), "expires_date", ((int) (1330554329) ), true), ((object) (((int) (0) )) )) > 0 && global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true), global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(args, "result", ((int) (142895325) ), true), "expires_date", ((int) (1330554329) ), true)) >= 0) {
				// An expired result still goes to the environment, but skips the registered guild
				// handler and the log line.
				global::haxe.root.globals.context.env.useService(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "service_id", ((int) (2101159141) ), true)), args);
				return ;
			}
			
			// The local handler runs first. If it throws, useService and the log below do not run.
			this.services.use_result(args);
			global::haxe.root.globals.context.env.useService(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "service_id", ((int) (2101159141) ), true)), args);
			// The log line is the prefix joined with the string form of the whole args object.
			global::haxe.root.globals.context.env.log(global::haxe.lang.Runtime.concat("UseServiceArgs:", global::haxe.root.Std.@string(args)));
		}
		
		
		/// <summary>
		/// Lets a caller check whether a service id is one of the registered ids before routing a
		/// result here.
		/// </summary>
		public virtual bool canExecute(string serviceId) {
			return this.services.is_registered(serviceId);
		}
		
		
		/// <summary>
		/// Reflection can replace the whole services table through this hash.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			if (( hash == 1699451550 )) {
				this.services = ((Services) (@value) );
				return @value;
			}
			
			
			return base.__hx_setField(field, hash, @value, handleProperties);
		}
		
		
		/// <summary>
		/// Returns closures for execute and canExecute and the services object for its hash; other
		/// hashes go to the base.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
			case 1275922997:
				{
					return new global::haxe.lang.Closure(this, "execute", ((int) (1275922997) ));
				}
				
			
			case 2001756165:
				{
					return new global::haxe.lang.Closure(this, "canExecute", ((int) (2001756165) ));
				}
				
			
			case 1699451550:
				{
					return this.services;
				}
				
			
			default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
			case 1275922997:
				{
					// break leads to the null return at the end, since execute gives no result.
					this.execute((dynargs[0]));
					break;
				}
				
			
			case 2001756165:
				{
					// The argument is converted to a string, and the bool result is returned as an
					// object.
					return this.canExecute(global::haxe.lang.Runtime.toString((dynargs[0])));
				}
				
			
			default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			// services is added before the base fields, so reflection lists it along with the
			// inherited ones.
			baseArr.push("services");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
	}
}
