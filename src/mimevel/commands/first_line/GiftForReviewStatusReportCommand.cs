/*
 * Handles a status report from the client for the gift-for-review feature, after checking its
 * status and time arguments. status must be present and integral, and time must be numeric when
 * present and above zero. Status 2 calls getGift with the time. Statuses 3 and 4 first require the
 * stored current status to equal 5, then call setStatus with the time, the stored current id and
 * the reported status. Any other status throws, so the client can only move the feature through
 * these three values.
 */
namespace mimevel.commands.first_line {
	public class GiftForReviewStatusReportCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject {
		public GiftForReviewStatusReportCommand(global::haxe.lang.EmptyObject empty) {
		}
		
		public GiftForReviewStatusReportCommand() {
			global::mimevel.commands.first_line.GiftForReviewStatusReportCommand.__hx_ctor_mimevel_commands_first_line_GiftForReviewStatusReportCommand(this);
		}
		
		public static void __hx_ctor_mimevel_commands_first_line_GiftForReviewStatusReportCommand(global::mimevel.commands.first_line.GiftForReviewStatusReportCommand __hx_this) {
		}
		
		public virtual object mimevel_core_ICommand_cast<T_c>() {
			return this;
		}
		
		
		public virtual void execute(object args) {
			if (!(global::haxe.root.Reflect.hasField(args, "status"))) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.status: Отсутствует обязательное поле : status", ((string) (null) )));
			}
			
			object value = global::haxe.lang.Runtime.getField(args, "status", ((int) (100394802) ), true);
			// status must be integral: 2 and 2.0 pass, while 2.5 or a string sets cond1 and
			// throws.
			bool isInt = ( value is int || value is uint || global::haxe.lang.Runtime.isInt(value) );
			bool cond1 = false;
			if (!(isInt)) {
				bool isNumber = ( value is double || value is int || value is uint );
				cond1 = !(( isNumber && global::haxe.lang.Runtime.toDouble(value) % 1 == 0 ));
			}
			
			if (cond1) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.status: Значение должно быть целым", ((string) (null) )));
			}
			
			bool compEnum1 = global::haxe.root.Reflect.hasField(args, "time");
			bool cond2 = false;
			if (compEnum1) {
				object value1 = global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true);
				cond2 = !(( value1 is double || value1 is int || value1 is uint ));
			}
			
			if (cond2) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть числом", ((string) (null) )));
			}
			
			// Time is checked for every status, including the ones that would be rejected by the
			// switch.
			if (global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true), ((object) (((int) (0) )) )) <= 0) {
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("args.time: Значение должно быть больше 0", ((string) (null) )));
			}
			
			// The already-validated status is cast to int, so 3.0 is switched on as 3.
			int status = ((int) (global::haxe.lang.Runtime.getField_f(args, "status", ((int) (100394802) ), true)) );
			switch (status) {
			case 2:
				{
					// Status 2 does not look at the stored current status; the time goes straight
					// to getGift.
					global::haxe.root.globals.context.player.giftForReview.getGift(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true)));
					break;
				}
				
			
			case 3:
				{
					global::mimevel.modules.GiftForReview tmp1 = global::haxe.root.globals.context.player.giftForReview;
					double clientTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true));
					// Fixed to the case label, so setStatus receives exactly the reported value.
					int status1 = 3;
					// When no status is stored, the default is 0. So with no stored record, 0 is
					// not 5 and the report throws.
					global::haxe.lang.Null<int> tmp2 = ( global::haxe.root.globals.context.storage.has_property("player.gift_for_review.current.status") ? global::haxe.lang.Null<object>.ofDynamic<int>(global::haxe.root.globals.context.storage.getProperty("player.gift_for_review.current.status", true)) : new global::haxe.lang.Null<int>(0, true) );
					if (( tmp2.value != 5 )) {
						throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("Нельзя оценить без окна", ((string) (null) )));
					}
					
					// The id becomes null when the property is absent, and null is passed on to
					// setStatus as it is.
					string tmp5 = ( global::haxe.root.globals.context.storage.has_property("player.gift_for_review.current.id") ? global::haxe.lang.Runtime.toString(global::haxe.root.globals.context.storage.getProperty("player.gift_for_review.current.id", true)) : null );
					tmp1.setStatus(clientTime, tmp5, status1);
					break;
				}
				
			
			case 4:
				{
					// Same steps as case 3; only the status passed to setStatus differs (4).
					global::mimevel.modules.GiftForReview tmp6 = global::haxe.root.globals.context.player.giftForReview;
					double clientTime1 = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(args, "time", ((int) (1291635725) ), true));
					int status2 = 4;
					global::haxe.lang.Null<int> tmp7 = ( global::haxe.root.globals.context.storage.has_property("player.gift_for_review.current.status") ? global::haxe.lang.Null<object>.ofDynamic<int>(global::haxe.root.globals.context.storage.getProperty("player.gift_for_review.current.status", true)) : new global::haxe.lang.Null<int>(0, true) );
					// The same stored-status check as case 3: reporting 4 also throws unless the
					// stored status is 5.
					if (( tmp7.value != 5 )) {
						throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("Нельзя оценить без окна", ((string) (null) )));
					}
					
					string tmp10 = ( global::haxe.root.globals.context.storage.has_property("player.gift_for_review.current.id") ? global::haxe.lang.Runtime.toString(global::haxe.root.globals.context.storage.getProperty("player.gift_for_review.current.id", true)) : null );
					tmp6.setStatus(clientTime1, tmp10, status2);
					break;
				}
				
			
			// Every status other than 2, 3 or 4 ends here, including 0, 1 and 5.
			default:
				{
					throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("Клиент не может сообщать о таком статусе акции", ((string) (null) )));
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
