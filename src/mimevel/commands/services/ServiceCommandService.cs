/*
 * Handles generic service commands according to their type field. A set_group command is refused
 * with an error, and every other type is only logged as unsupported, so use_result changes no game
 * state. The dynamic accessors expose use_result by name hash.
 */
namespace mimevel.commands.services {
    public class ServiceCommandService : haxe.lang.HxObject {
        public ServiceCommandService(haxe.lang.EmptyObject empty) {
        }
        public ServiceCommandService() {
            __hx_ctor_mimevel_commands_services_ServiceCommandService(this);
        }
        public static void __hx_ctor_mimevel_commands_services_ServiceCommandService(ServiceCommandService __hx_this) {
        }
        /// <summary>
        /// The type is compared as a string. A set_group command always throws, whatever its args
        /// contain.
        /// </summary>
        public virtual void use_result(object service_args, object client_params, double time) {
            if (string.Equals(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(service_args, "type", 1292432058, true)), "set_group")) {
                haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(service_args, "args", 1081380189, true), "group", 435467071, false);
                throw haxe.lang.HaxeException.wrap(new haxe.root.Error("Grop changing is not allowed in runtime (yet)!", (string)null));
            }
            // Unknown types are not errors: they are written to the env log, and the call returns
            // normally.
            haxe.root.globals.context.env.log(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("ServiceCommand with type ", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(service_args, "type", 1292432058, true))), " is not supported!"));
        }
        /// <summary>
        /// Only use_result resolves by hash; other members go to HxObject.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            if (hash == 744322325) {
                return new haxe.lang.Closure(this, "use_result", 744322325);
            }
            return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
        }
        /// <summary>
        /// Runs use_result with the three dynamic arguments and returns null.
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
