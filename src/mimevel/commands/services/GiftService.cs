/*
 * Grants a received gift to the player. use_result first validates the loosely typed service_args,
 * then looks up the gift's definition by type_id and credits its resources. Before crediting, it
 * adds the player's current resource count to the count of the gift's nested resources and
 * compares the sum with storage capacity. When the sum would exceed capacity, the gift goes
 * through change_simple_balance and the nested resources are credited as their sell cost instead.
 * __hx_getField and __hx_invokeField let the Haxe runtime reach use_result by name hash for
 * dynamic calls.
 */
namespace mimevel.commands.services {
    public class GiftService : haxe.lang.HxObject {
        public GiftService(haxe.lang.EmptyObject empty) {
        }
        public GiftService() {
            __hx_ctor_mimevel_commands_services_GiftService(this);
        }
        public static void __hx_ctor_mimevel_commands_services_GiftService(GiftService __hx_this) {
        }
        /// <summary>
        /// Validation runs before any state changes. for_real is optional, but when present it must
        /// be a bool; type_id and user_id are required strings. Each failure throws a wrapped
        /// Error.
        /// </summary>
        public virtual void use_result(object service_args, object client_params, double time) {
            if (haxe.root.Reflect.hasField(service_args, "for_real") && !(haxe.lang.Runtime.getField(service_args, "for_real", 1699708820, true) is bool)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("service_args.for_real: Значение должно быть булевым", (string)null));
            }
            if (!haxe.root.Reflect.hasField(service_args, "type_id")) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("service_args.type_id: Отсутствует обязательное поле : type_id", (string)null));
            }
            if (!(haxe.lang.Runtime.getField(service_args, "type_id", 2027188096, true) is string)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("service_args.type_id: Значение должно быть строкой", (string)null));
            }
            if (!haxe.root.Reflect.hasField(service_args, "user_id")) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("service_args.user_id: Отсутствует обязательное поле : user_id", (string)null));
            }
            if (!(haxe.lang.Runtime.getField(service_args, "user_id", 1869947023, true) is string)) {
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("service_args.user_id: Значение должно быть строкой", (string)null));
            }
            // The gift definition is found under the path gifts, giftTypes, type_id and passed
            // through CopyObject.copyObject. Everything credited below is read from its
            // gift.resources object.
            object giftDef = CopyObject.copyObject<object>(haxe.root.globals.context.defs.searchProperty(new haxe.root.Array<object>(new object[]{"gifts", "giftTypes", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(service_args, "type_id", 2027188096, true))})));
            object playerResources = haxe.root.globals.context.player.resources.getResources();
            int maxResourceCount = haxe.root.globals.context.player.resources.getResourceStorageCapacity();
            // The capacity check adds two counts: the resources the player already holds and the
            // gift's gift.resources.resources sub-object. For example, 90 held plus 15 in the gift
            // is 105, which with a capacity of 100 takes the overflow branch.
            int resourceCount = haxe.root.globals.context.player.resources.calculateResourceCount(playerResources) + haxe.root.globals.context.player.resources.calculateResourceCount(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(giftDef, "gift", 1147469808, true), "resources", 967890917, true), "resources", 967890917, true));
            if (resourceCount > maxResourceCount) {
                // The reason's first argument is the inverse of for_real, and it is true when
                // for_real is absent. type_id and user_id are passed along unchanged. Only the
                // gift.resources object goes through change_simple_balance here; its nested
                // resources sub-object is handled on the next line.
                haxe.root.globals.context.player.change_simple_balance(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(giftDef, "gift", 1147469808, true), "resources", 967890917, true), true, mimevel.modules._Reason.Reason_Impl_.CreateForReceivedGift(haxe.root.Reflect.hasField(service_args, "for_real") ? !haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(service_args, "for_real", 1699708820, true)) : true, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(service_args, "type_id", 2027188096, true)), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(service_args, "user_id", 1869947023, true))), null);
                // The nested resources are not stored as they are. Their sell cost from
                // calculateResourceSellCost is credited instead, with no reason attached.
                object soldResources = haxe.root.globals.context.player.resources.calculateResourceSellCost(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(giftDef, "gift", 1147469808, true), "resources", 967890917, true), "resources", 967890917, true));
                haxe.root.globals.context.player.change_resource_balance(soldResources, true, null, null, new haxe.lang.Null<bool>(true, true));
            } else {
                // Under capacity, the whole gift.resources object is credited in one
                // change_resource_balance call with the same received-gift reason built from
                // for_real, type_id and user_id.
                haxe.root.globals.context.player.change_resource_balance(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(giftDef, "gift", 1147469808, true), "resources", 967890917, true), true, mimevel.modules._Reason.Reason_Impl_.CreateForReceivedGift(haxe.root.Reflect.hasField(service_args, "for_real") ? !haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(service_args, "for_real", 1699708820, true)) : true, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(service_args, "type_id", 2027188096, true)), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(service_args, "user_id", 1869947023, true))), null, new haxe.lang.Null<bool>(true, true));
            }
        }
        /// <summary>
        /// Resolves a member by its precomputed name hash. Only use_result is known here; every
        /// other hash falls through to HxObject.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            if (hash == 744322325) {
                return new haxe.lang.Closure(this, "use_result", 744322325);
            }
            return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
        }
        /// <summary>
        /// On a dynamic call, dynargs supplies the three arguments in order, with the third
        /// converted to double. It returns null because use_result has no result.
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
