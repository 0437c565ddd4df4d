/*
 * Grants a one-time player reward, read from game definitions, through the resource balance, after
 * checking the time argument. execute first reads a player flag from storage and returns if it is
 * already true. Otherwise it sets the flag, then grants the reward only when the environment's
 * client_type is neither "default" nor "hd". Because the flag is set before the client check, a
 * "default" or "hd" client marks the reward as taken without receiving it, and later calls return
 * early.
 */
namespace mimevel.commands.first_line {
	public class FirstTimeGameCenterRewardCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject {
		public FirstTimeGameCenterRewardCommand(global::haxe.lang.EmptyObject empty) {
		}
		
		public FirstTimeGameCenterRewardCommand() {
			global::mimevel.commands.first_line.FirstTimeGameCenterRewardCommand.__hx_ctor_mimevel_commands_first_line_FirstTimeGameCenterRewardCommand(this);
		}
		
		public static void __hx_ctor_mimevel_commands_first_line_FirstTimeGameCenterRewardCommand(global::mimevel.commands.first_line.FirstTimeGameCenterRewardCommand __hx_this) {
		}
		
		public virtual object mimevel_core_ICommand_cast<T_c>() {
			return this;
		}
		
		
		public virtual void execute(object args) {
			bool compEnum = global::haxe.root.Reflect.hasField(args, "time");
			bool cond = false;
			if (compEnum) {
				object value = global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true);
				cond = !(( value is double || value is int || value is uint ));
			}
			
			if (cond) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть числом", ((string) (null) )));
			}
			
			// Any time of 0 or below is rejected before storage is touched.
			if (global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true), ((object) (((int) (0) )) )) <= 0) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть больше 0", ((string) (null) )));
			}
			
			// A missing storage value gives hasValue false, which counts as "not yet taken".
			global::haxe.lang.Null<bool> tmp = global::haxe.lang.Null<object>.ofDynamic<bool>(global::haxe.root.globals.context.storage.@get(new global::haxe.root.Array<object>(new object[]{((string) ("player") ), ((string) ("has_first_time_game_center_reward") )})));
			bool tmp7;
			if (tmp.hasValue) {
				bool tmp1 = tmp.value;
				tmp7 = (tmp1 == true);
			}
			else {
				tmp7 = false;
			}
			
			if (tmp7) {
				return ;
			}
			
			string tmp2 = "player.has_first_time_game_center_reward";
			// Runs before the reward step, so the flag is set even when the client type skips the
			// grant.
			global::haxe.root.globals.context.storage.set_property(tmp2, ((object) (true) ));
			// The client type is turned into a string so it can be compared with string.Equals.
			string tmp5 = global::haxe.lang.Runtime.toString(global::haxe.root.globals.context.env.getInfo("client_type"));
			// The two nested checks together mean: grant only when the type is not "default" and
			// not "hd". For example, "hd" skips the grant, while any other string, including a
			// null result, reaches it.
			if (!(string.Equals(tmp5, "default"))) {
				if (!(string.Equals(tmp5, "hd"))) {
					// The reward is looked up at game_data.first_time_game_center_reward and
					// passed through CopyObject.copyObject before use.
					object reward = CopyObject.copyObject<object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{((string) ("game_data") ), ((string) ("first_time_game_center_reward") )})));
					// The balance change is tagged with the reason built for this reward. The
					// other arguments are fixed at true, an empty Null<int> and a Null<bool>
					// holding true.
					global::haxe.root.globals.context.player.change_resource_balance(reward, true, global::mimevel.modules._Reason.Reason_Impl_.CreateFirstTimeGameCenterReward(), default(global::haxe.lang.Null<int>), new global::haxe.lang.Null<bool>(true, true));
				}
				
			}
			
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
