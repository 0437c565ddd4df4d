/*
 * Credits purchased products. use_result validates service_args and picks a path. With
 * payer_amount it calls giveMobileProduct, which scales a level-based reward by the paid amount
 * and exchange rate and rounds it with roundReward. Without payer_amount it calls giveProduct,
 * which either credits a market.wealth product with its bonus and a possible pack item from
 * tryGivePack, or hands out the starter pack through giveStarterPack. Both amount paths pass the
 * reward through ModifyResource, and the product must first exist under products.<network_code>.
 * All state is read and written through the global context: defs, storage, player, event_manager
 * and tracker.
 */
namespace mimevel.commands.services {
    public class PaymentService : haxe.lang.HxObject {
        public PaymentService(haxe.lang.EmptyObject empty) {
        }
        public PaymentService() {
            __hx_ctor_mimevel_commands_services_PaymentService(this);
        }
        public static void __hx_ctor_mimevel_commands_services_PaymentService(PaymentService __hx_this) {
        }
        /// <summary>
        /// The product code must appear under products, &lt;network_code&gt;, &lt;productCode&gt;,
        /// where network_code comes from env. Otherwise the call throws before anything is
        /// credited.
        /// </summary>
        public static void giveMobileProduct(string productCode, string currency, string payerAmount, double exchangeRate, double time) {
            string networkCode = haxe.lang.Runtime.toString(haxe.root.globals.context.env.getInfo("network_code"));
            if (haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"products", networkCode, productCode})) == null) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat("Такого продукта не существует. ", productCode), (string)null));
            }
            // This path always builds the payment reason with false for the pack flag; tryGivePack
            // is not called here.
            haxe.root.Array<object> reasons = mimevel.modules._Reason.Reason_Impl_.createPayment(productCode, false);
            object productDef = CopyObject.copyObject<object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"market", "wealth", productCode})));
            // The player level defaults to 0 when player.level is not stored.
            int playerLevel = haxe.root.globals.context.storage.has_property("player.level") ? haxe.lang.Runtime.toInt(haxe.root.globals.context.storage.getProperty("player.level", true)) : 0;
            // A null currency, or one missing from the product's reward table, falls back to the
            // USD row.
            if (string.Equals(currency, (string)null) || !haxe.root.Reflect.hasField(haxe.lang.Runtime.getField(productDef, "reward", 186260335, true), currency)) {
                currency = "USD";
            }
            haxe.root.Array<double> rewardsByLevel = (haxe.root.Array<double>)haxe.root.Array<object>.__hx_cast<double>((haxe.root.Array)haxe.root.Reflect.@field(haxe.lang.Runtime.getField(productDef, "reward", 186260335, true), currency));
            // The reward row is indexed by level counting from 1, and any level past the row's
            // length uses its last entry. For example, the row [10, 20, 30] gives 20 at level 2
            // and 30 at level 5.
            double reward = playerLevel > rewardsByLevel.length ? rewardsByLevel[rewardsByLevel.length - 1] : rewardsByLevel[playerLevel - 1];
            // The per-level value acts as a rate per unit paid. A payer_amount of "4.99" with a
            // rate of 20 gives 99.8.
            reward *= haxe.root.Std.parseFloat(payerAmount);
            // Only the USD row is converted by exchangeRate, and that includes currencies that
            // fell back to USD. A zero rate throws instead of producing a zero reward.
            if (string.Equals(currency, "USD")) {
                if (exchangeRate == 0d) {
                    throw haxe.lang.HaxeException.wrap(new haxe.root.Error("Нет данных для конвертации валюты", (string)null));
                }
                reward *= exchangeRate;
            }
            // ModifyResource changes only real_balance rewards. roundReward then snaps the value
            // using pricepoint_settings, which also turns it into an integer.
            reward = ModifyResource(time, reward, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(productDef, "filter", 87367608, true)), productCode);
            reward = roundReward(reward, CopyObject.copyObject<object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"pricepoint_settings"}))));
            object payment = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
            // The payment object has a single field, named by the product's filter, that holds the
            // final reward.
            haxe.root.Reflect.setField(payment, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(productDef, "filter", 87367608, true)), (object)reward);
            haxe.root.globals.context.player.change_resource_balance(payment, true, reasons, null, new haxe.lang.Null<bool>(true, true));
        }
        /// <summary>
        /// Walks round_data in order and uses the first step whose max is above the reward,
        /// rounding up to a multiple of that step's baze. For example, a reward of 103 with a step
        /// of max 500 and baze 5 gives 5 * ceil(20.6) = 105. If no step matches, or round_data is
        /// empty, the reward is simply rounded up to a whole number, so the order of steps decides
        /// which base applies.
        /// </summary>
        public static int roundReward(double reward, object pricepointsSettings) {
            int index = 0;
            haxe.root.Array<object> roundData = (haxe.root.Array<object>)haxe.root.Array<object>.__hx_cast<object>((haxe.root.Array)haxe.lang.Runtime.getField(pricepointsSettings, "round_data", 188849915, true));
            while (index < roundData.length) {
                object roundStep = roundData[index];
                index++;
                if (haxe.lang.Runtime.compare((object)reward, haxe.lang.Runtime.getField(roundStep, "max", 5442212, true)) < 0) {
                    haxe.lang.Null<int> roundBase = haxe.lang.Null<object>.ofDynamic<int>(haxe.lang.Runtime.getField(roundStep, "baze", 1091628586, true));
                    return roundBase.value * (int)System.Math.Ceiling(reward / roundBase.value);
                }
            }
            return (int)System.Math.Ceiling(reward);
        }
        /// <summary>
        /// Performs the same product check as giveMobileProduct, then handles three cases: a
        /// market.wealth definition, the current starter pack id, or an error when neither exists.
        /// </summary>
        public static void giveProduct(string productCode, string currency, double time) {
            string networkCode = haxe.lang.Runtime.toString(haxe.root.globals.context.env.getInfo("network_code"));
            if (haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"products", networkCode, productCode})) == null) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat("Такого продукта не существует. ", productCode), (string)null));
            }
            if (haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"market", "wealth", productCode})) != null) {
                object productDef = CopyObject.copyObject<object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"market", "wealth", productCode})));
                int playerLevel = haxe.root.globals.context.storage.has_property("player.level") ? haxe.lang.Runtime.toInt(haxe.root.globals.context.storage.getProperty("player.level", true)) : 0;
                if (string.Equals(currency, (string)null) || !haxe.root.Reflect.hasField(haxe.lang.Runtime.getField(productDef, "reward", 186260335, true), currency)) {
                    currency = "USD";
                }
                haxe.root.Array<double> rewardsByLevel = (haxe.root.Array<double>)haxe.root.Array<object>.__hx_cast<double>((haxe.root.Array)haxe.root.Reflect.@field(haxe.lang.Runtime.getField(productDef, "reward", 186260335, true), currency));
                // Uses the same level-based lookup as the mobile path, but the value is taken as
                // is, without scaling by an amount or exchange rate.
                double reward = playerLevel > rewardsByLevel.length ? rewardsByLevel[rewardsByLevel.length - 1] : rewardsByLevel[playerLevel - 1];
                // A non-zero bonus is a percentage added on top, and the result is truncated. For
                // example, 120 with a bonus of 25 becomes (int)(120 * 1.25) = 150.
                if ((int)haxe.lang.Runtime.getField_f(productDef, "bonus", 922183327, true) != 0) {
                    reward = (int)(reward * ((int)haxe.lang.Runtime.getField_f(productDef, "bonus", 922183327, true) / 100d + 1d));
                }
                // tryGivePack runs here, before the resources are credited, and its result marks
                // whether the reason records a pack. By this point it may already have placed an
                // item in the forge or in item storage.
                haxe.root.Array<object> reasons = mimevel.modules._Reason.Reason_Impl_.createPayment(productCode, tryGivePack(time, productCode));
                // After ModifyResource, the reward is truncated to an integer instead of going
                // through roundReward.
                reward = (int)ModifyResource(time, reward, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(productDef, "filter", 87367608, true)), productCode);
                object payment = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
                haxe.root.Reflect.setField(payment, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(productDef, "filter", 87367608, true)), (object)reward);
                haxe.root.globals.context.player.change_resource_balance(payment, true, reasons, null, new haxe.lang.Null<bool>(true, true));
            } else if (string.Equals(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(CopyObject.copyObject<object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"events", "starter_pack"}))), "id", 23515, true)), productCode)) {
                giveStarterPack(mimevel.modules._Reason.Reason_Impl_.createPayment(productCode, false), time);
            } else {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error(haxe.lang.Runtime.concat("Нет дефа для продукта ", productCode), (string)null));
            }
        }
        /// <summary>
        /// Returns the reward unchanged for every filter except real_balance. For real_balance
        /// while getCurrentClaw finds a claw at this time, the reward is multiplied by
        /// events.claw.claw_factor, endClaw is called, and the product and boosted amount are
        /// logged. For example, 100 with a factor of 1.5 becomes 150.
        /// </summary>
        public static double ModifyResource(double time, double reward, string filter, string productCode) {
            if (!string.Equals(filter, "real_balance")) {
                return reward;
            }
            if (haxe.root.globals.context.event_manager.getCurrentClaw(time) != null) {
                reward *= haxe.lang.Runtime.getField_f(CopyObject.copyObject<object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"events", "claw"}))), "claw_factor", 1272876143, true);
                haxe.root.globals.context.event_manager.endClaw();
                haxe.root.globals.context.tracker.logClawPay(productCode, reward);
            }
            return reward;
        }
        /// <summary>
        /// Returns false when no pack event is active at time, or when no group in
        /// events.pack.pack_iap_ids lists the product code. Groups are searched in orderedKeys
        /// order, and the first match wins.
        /// </summary>
        public static bool tryGivePack(double time, string productCode) {
            if (!haxe.root.globals.context.event_manager.eventIsActive(new haxe.lang.DynamicObject(new int[]{501799892}, new object[]{"pack"}, new int[]{936769581}, new double[]{time}))) {
                return false;
            }
            object packItem = null;
            object packDef = CopyObject.copyObject<object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"events", "pack"})));
            int index = 0;
            haxe.root.Array<object> groupKeys = haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(haxe.lang.Runtime.getField(packDef, "pack_iap_ids", 1817847851, true));
            while (index < groupKeys.length) {
                string groupKey = haxe.lang.Runtime.toString(groupKeys[index]);
                index++;
                object group = haxe.root.Reflect.@field(haxe.lang.Runtime.getField(packDef, "pack_iap_ids", 1817847851, true), groupKey);
                if (haxe.root.Reflect.hasField(group, productCode)) {
                    packItem = haxe.root.Reflect.@field(group, productCode);
                    break;
                }
            }
            if (packItem == null) {
                return false;
            }
            // Amulet and armor items go to the forge when it has free space, and the new forge
            // item id is stored as the iap_pack_forge_item event. Without space, and for every
            // other item type, the item is written as a record under
            // player.item_storage.items.<id> with its item_type and type_id.
            switch (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(packItem, "item_type", 1826096294, true))) {
            case "amulet":
            case "armor":
                if (haxe.root.globals.context.forge.hasFreeStorageSpace()) {
                    int forgeItemId = haxe.root.globals.context.forge.createForgeItem(mimevel._StateTypes.StoredItemType_Impl_.toForgeItemType(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(packItem, "item_type", 1826096294, true))), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(packItem, "type_id", 2027188096, true)), new haxe.lang.Null<bool>(false, true));
                    haxe.root.globals.context.storage.set_event("iap_pack_forge_item", (object)forgeItemId);
                } else {
                    string typeId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(packItem, "type_id", 2027188096, true));
                    string itemType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(packItem, "item_type", 1826096294, true));
                    haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("player.item_storage.items.", haxe.lang.Runtime.toString((object)haxe.root.globals.context.player.itemsStorage.incremenId())), new haxe.lang.DynamicObject(new int[]{1826096294, 2027188096}, new object[]{itemType, typeId}, new int[0], new double[0]));
                }
                break;
            default:
                string storedTypeId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(packItem, "type_id", 2027188096, true));
                string storedItemType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(packItem, "item_type", 1826096294, true));
                haxe.root.globals.context.storage.set_property(haxe.lang.Runtime.concat("player.item_storage.items.", haxe.lang.Runtime.toString((object)haxe.root.globals.context.player.itemsStorage.incremenId())), new haxe.lang.DynamicObject(new int[]{1826096294, 2027188096}, new object[]{storedItemType, storedTypeId}, new int[0], new double[0]));
                break;
            }
            // true means an item was granted; giveProduct passes this into the payment reason.
            return true;
        }
        /// <summary>
        /// Each element of events.starter_pack.elements becomes a reward with def_name, count, type
        /// and the given reasons, and is handed in order to a single RewardDispatcher.
        /// </summary>
        public static void giveStarterPack(haxe.root.Array<object> reasons, double time) {
            mimevel.modules.RewardDispatcher dispatcher = new mimevel.modules.RewardDispatcher();
            object starterPackDef = CopyObject.copyObject<object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"events", "starter_pack"})));
            int index = 0;
            haxe.root.Array<object> elements = (haxe.root.Array<object>)haxe.root.Array<object>.__hx_cast<object>((haxe.root.Array)haxe.lang.Runtime.getField(starterPackDef, "elements", 63190583, true));
            while (index < elements.length) {
                object element = elements[index];
                index++;
                object reward = null;
                string rewardType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(element, "reward", 186260335, true), "type", 1292432058, true));
                string defName = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(element, "reward", 186260335, true), "def_name", 69454405, true));
                haxe.lang.Null<int> count = haxe.lang.Null<object>.ofDynamic<int>(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(element, "reward", 186260335, true), "count", 1248019663, true));
                reward = new haxe.lang.DynamicObject(new int[]{69454405, 1248019663, 1292432058, 2090667972}, new object[]{defName, count.toDynamic(), rewardType, reasons}, new int[0], new double[0]);
                dispatcher.receiveReward(reward, time);
            }
            // After all rewards are dispatched, the last entry of events.StarterPack.Results gets
            // Condition set to Bought. The array is then written back, and the purchase is logged
            // with the starter pack definition.
            haxe.root.Array<object> results = (haxe.root.Array<object>)haxe.root.Array<object>.__hx_cast<object>((haxe.root.Array)haxe.root.globals.context.storage.getProperty("events.StarterPack.Results", true));
            haxe.lang.Runtime.setField(results[results.length - 1], "Condition", 503761275, (object)"Bought");
            haxe.root.globals.context.storage.set_property("events.StarterPack.Results", results);
            haxe.root.globals.context.tracker.logStarterPack_ReceiveStarterPack(starterPackDef);
        }
        /// <summary>
        /// Checks the fields before giving anything. currency, exchange_rate and payer_amount are
        /// optional, but when present must be a string, a number and a string respectively.
        /// product_code is required and must be a string. Any failure throws.
        /// </summary>
        public virtual void use_result(object service_args, object client_params, double time) {
            if (haxe.root.Reflect.hasField(service_args, "currency") && !(haxe.lang.Runtime.getField(service_args, "currency", 457508689, true) is string)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("service_args.currency: Значение должно быть строкой", (string)null));
            }
            bool hasExchangeRate = haxe.root.Reflect.hasField(service_args, "exchange_rate");
            bool notNumber = false;
            if (hasExchangeRate) {
                bool isNumber = false;
                object exchangeRate = haxe.lang.Runtime.getField(service_args, "exchange_rate", 1744473532, true);
                isNumber = exchangeRate is double || (exchangeRate is int || exchangeRate is uint);
                notNumber = !isNumber;
            }
            bool invalidExchangeRate = hasExchangeRate && notNumber;
            if (invalidExchangeRate) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("service_args.exchange_rate: Значение должно быть числом", (string)null));
            }
            if (haxe.root.Reflect.hasField(service_args, "payer_amount") && !(haxe.lang.Runtime.getField(service_args, "payer_amount", 1885905986, true) is string)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("service_args.payer_amount: Значение должно быть строкой", (string)null));
            }
            if (!haxe.root.Reflect.hasField(service_args, "product_code")) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("service_args.product_code: Отсутствует обязательное поле : product_code", (string)null));
            }
            if (!(haxe.lang.Runtime.getField(service_args, "product_code", 2088334205, true) is string)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("service_args.product_code: Значение должно быть строкой", (string)null));
            }
            // payer_amount selects the mobile path, which then also requires currency.
            // exchange_rate is converted to a double whether or not it was sent.
            if (haxe.root.Reflect.hasField(service_args, "payer_amount")) {
                if (!haxe.root.Reflect.hasField(service_args, "currency")) {
                    throw haxe.lang.HaxeException.wrap(new haxe.root.Error("Отсутствует поле currency", (string)null));
                }
                giveMobileProduct(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(service_args, "product_code", 2088334205, true)), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(service_args, "currency", 457508689, true)), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(service_args, "payer_amount", 1885905986, true)), haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(service_args, "exchange_rate", 1744473532, true)), time);
            } else {
                // currency may be absent here; giveProduct falls back to USD when it is null or
                // not found in the reward table.
                giveProduct(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(service_args, "product_code", 2088334205, true)), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(service_args, "currency", 457508689, true)), time);
            }
        }
        /// <summary>
        /// Only use_result is reachable by name hash; the static helpers are not exposed through
        /// this lookup.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            if (hash == 744322325) {
                return new haxe.lang.Closure(this, "use_result", 744322325);
            }
            return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
        }
        /// <summary>
        /// Calls use_result with the three dynamic arguments, converting the third to double, and
        /// returns null.
        /// </summary>
        public override object __hx_invokeField(string @field, int hash, haxe.root.Array dynargs) {
            if (hash == 744322325) {
                use_result(dynargs[0], dynargs[1], haxe.lang.Runtime.toDouble(dynargs[2]));
                return null;
            }
            return base.__hx_invokeField(@field, hash, dynargs);
        }
    }
}
