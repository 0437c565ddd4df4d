/*
 * Pays out an offer reward. use_result validates offer_id and the reward list, then sorts each
 * name and count pair into one of three places: a top-level balance, a nested resources
 * sub-object, or map items placed into item storage. It credits the resources with an offer-reward
 * reason and finally stores a show_window event for DialogPromoReward that carries what was given.
 * IsRes decides which names count as top-level balances. The dynamic accessors expose both methods
 * by name hash.
 */
namespace mimevel.commands.services {
    public class OfferRewardService : haxe.lang.HxObject {
        public OfferRewardService(haxe.lang.EmptyObject empty) {
        }
        public OfferRewardService() {
            __hx_ctor_mimevel_commands_services_OfferRewardService(this);
        }
        public static void __hx_ctor_mimevel_commands_services_OfferRewardService(OfferRewardService __hx_this) {
        }
        /// <summary>
        /// offer_id is required and must be whole: an int, a uint, or a number whose remainder by 1
        /// is 0. So 7 and 7.0 pass, while 7.5 or the string "7" throw.
        /// </summary>
        public virtual void use_result(object service_args, object client_params, double time) {
            if (!haxe.root.Reflect.hasField(service_args, "offer_id")) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("service_args.offer_id: Отсутствует обязательное поле : offer_id", (string)null));
            }
            bool isInteger = false;
            object offerIdValue = haxe.lang.Runtime.getField(service_args, "offer_id", 435090910, true);
            isInteger = offerIdValue is int || offerIdValue is uint || haxe.lang.Runtime.isInt(offerIdValue);
            bool notInteger = !isInteger;
            bool notWholeNumber = false;
            // This branch runs only for values that are not ints, and it accepts a double only
            // when its fraction is zero.
            if (notInteger) {
                bool isNumber = false;
                object offerIdNumber = haxe.lang.Runtime.getField(service_args, "offer_id", 435090910, true);
                isNumber = offerIdNumber is double || (offerIdNumber is int || offerIdNumber is uint);
                bool hasNoFraction = false;
                if (isNumber) {
                    hasNoFraction = haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(service_args, "offer_id", 435090910, true)) % 1 == 0;
                }
                bool isWholeNumber = isNumber && hasNoFraction;
                notWholeNumber = !isWholeNumber;
            }
            bool invalidOfferId = notInteger && notWholeNumber;
            if (invalidOfferId) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("service_args.offer_id: Значение должно быть целым", (string)null));
            }
            // reward is required and must hold at least one entry; an empty list throws "Wrong
            // rewards count".
            if (!haxe.root.Reflect.hasField(service_args, "reward")) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("service_args.reward: Отсутствует обязательное поле : reward", (string)null));
            }
            haxe.root.Array<object> rewardList = (haxe.root.Array<object>)haxe.root.Array<object>.__hx_cast<object>((haxe.root.Array)haxe.lang.Runtime.getField(service_args, "reward", 186260335, true));
            if (rewardList.length == 0) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("Wrong rewards count", (string)null));
            }
            object itemsPayment = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
            object resourcesPayment = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
            int index = 0;
            // Each entry is read as an array of name and count. The count is parsed from its
            // string form with Std.parseInt, so "3" and 3 both give 3.
            while (index < rewardList.length) {
                haxe.root.Array reward = (haxe.root.Array)rewardList[index];
                index++;
                string rewardName = haxe.lang.Runtime.toString(reward[0]);
                haxe.lang.Null<int> rewardCount = haxe.root.Std.parseInt(haxe.lang.Runtime.toString(reward[1]));
                // Names are routed in a fixed order. IsRes names go to the top level of
                // resourcesPayment; names found under the resources defs go into a resources
                // sub-object created on first use; names found under map_items come last. A name
                // matching none of these is skipped. A later entry with the same name overwrites
                // the earlier count rather than adding to it.
                if (IsRes(rewardName)) {
                    haxe.root.Reflect.setField(resourcesPayment, rewardName, rewardCount.toDynamic());
                } else if (haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"resources", rewardName})) != null) {
                    if (!haxe.root.Reflect.hasField(resourcesPayment, "resources")) {
                        haxe.lang.Runtime.setField(resourcesPayment, "resources", 967890917, (object)new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]));
                    }
                    haxe.root.Reflect.setField(haxe.lang.Runtime.getField(resourcesPayment, "resources", 967890917, true), rewardName, rewardCount.toDynamic());
                } else if (haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"map_items", rewardName})) != null) {
                    haxe.root.Reflect.setField(itemsPayment, rewardName, rewardCount.toDynamic());
                    int itemIndex = 0;
                    int itemCount = rewardCount.value;
                    while (itemIndex < itemCount) {
                        itemIndex++;
                        haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("player.item_storage.items.", haxe.lang.Runtime.toString((object)haxe.root.globals.context.player.itemsStorage.incremenId())), new haxe.lang.DynamicObject(new int[]{1826096294, 2027188096}, new object[]{"map_item", rewardName}, new int[0], new double[0]));
                    }
                }
            }
            // Resources from all entries are credited in a single call with the offer-reward
            // reason and the final flag set to false. Map items are not part of this payment.
            haxe.root.globals.context.player.change_resource_balance(resourcesPayment, true, mimevel.modules._Reason.Reason_Impl_.CreateOfferReward(), null, new haxe.lang.Null<bool>(false, true));
            object eventData = null;
            object eventArgs = null;
            // offer_id is read again as a number so that it can be placed in the event's numeric
            // slot, alongside resourcesPayment and itemsPayment.
            int offerId = (int)haxe.lang.Runtime.getField_f(service_args, "offer_id", 435090910, true);
            eventArgs = new haxe.lang.DynamicObject(new int[]{967890917, 1816058589}, new object[]{resourcesPayment, itemsPayment}, new int[]{59762155}, new double[]{offerId});
            // eventArgs is paired with the window name DialogPromoReward, and the result is stored
            // with set_event under show_window.
            eventData = new haxe.lang.DynamicObject(new int[]{1236850421, 1505080378}, new object[]{eventArgs, "DialogPromoReward"}, new int[0], new double[0]);
            haxe.root.globals.context.storage.set_event("show_window", eventData);
        }
        /// <summary>
        /// Returns true only for game_balance, real_balance, food and xp. These names go straight
        /// into the top level of the payment rather than under resources.
        /// </summary>
        public virtual bool IsRes(string name) {
            if (!string.Equals(name, "game_balance") && !string.Equals(name, "real_balance") && !string.Equals(name, "food")) {
                return string.Equals(name, "xp");
            }
            return true;
        }
        /// <summary>
        /// Looks up IsRes and use_result by name hash and defers anything else to HxObject.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
            case 1417835382:
                return new haxe.lang.Closure(this, "IsRes", 1417835382);
            case 744322325:
                return new haxe.lang.Closure(this, "use_result", 744322325);
            default:
                return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
            }
        }
        /// <summary>
        /// IsRes returns its bool directly. use_result breaks out of the switch and reaches the
        /// final return null.
        /// </summary>
        public override object __hx_invokeField(string @field, int hash, haxe.root.Array dynargs) {
            switch (hash) {
            case 1417835382:
                return IsRes(haxe.lang.Runtime.toString(dynargs[0]));
            case 744322325:
                use_result(dynargs[0], dynargs[1], haxe.lang.Runtime.toDouble(dynargs[2]));
                break;
            default:
                return base.__hx_invokeField(@field, hash, dynargs);
            }
            return null;
        }
    }
}
