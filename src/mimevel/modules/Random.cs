/*
 * Produces pseudo-random numbers in [0, 1) from a seed kept in storage at options.random_seed, so
 * the sequence is part of the stored state. Each get_random call reads the seed, passes it to
 * generate_from_seed, saves the next seed that comes back and returns the result; the output also
 * depends on options.last_command_id.
 */
namespace mimevel.modules {
    public class Random : haxe.lang.HxObject {
        public Random(haxe.lang.EmptyObject empty) {
        }
        public Random() {
            __hx_ctor_mimevel_modules_Random(this);
        }
        public static void __hx_ctor_mimevel_modules_Random(Random __hx_this) {
        }
        /// <summary>
        /// Each call moves the stored seed forward, so repeated calls return different values, and
        /// calls made in the same order from the same stored state repeat them.
        /// </summary>
        public virtual double get_random() {
            object generated = generate_from_seed(haxe.lang.Runtime.toDouble(haxe.root.globals.context.storage.getProperty("options.random_seed", true)));
            haxe.root.globals.context.storage.set_property("options.random_seed", (object)haxe.lang.Runtime.getField_f(generated, "next_seed", 326716285, true));
            return haxe.lang.Runtime.getField_f(generated, "result", 142895325, true);
        }
        public virtual object generate_from_seed(double seed) {
            // The last command id shifts the seed; a missing value counts as 0.
            haxe.lang.Null<int> lastCommandId = haxe.lang.Null<object>.ofDynamic<int>(haxe.root.globals.context.storage.@get(new haxe.root.Array<object>(new object[]{"options", "last_command_id"})));
            int offset;
            haxe.lang.Null<int> lastCommandCheck = lastCommandId;
            offset = (lastCommandCheck.hasValue ? lastCommandId : new haxe.lang.Null<int>(0, true)).value;
            // Only the last two digits count: a last_command_id of 1203 gives an offset of 3.
            offset %= 100;
            // Example: seed 10 and offset 3 give abs(7 * 9301 + 49297) % 233280 = 114404, so the
            // result is 114404 / 233280 ≈ 0.4904. The next seed, 114404, lies in [0, 233280),
            // which keeps the result in [0, 1).
            double next = System.Math.Abs((seed - offset) * 9301d + 49297d) % 233280d;
            // Returns both numbers: the result in [0, 1) and the raw value, which get_random
            // stores as the next seed.
            return new haxe.lang.DynamicObject(new int[0], new object[0], new int[]{142895325, 326716285}, new double[]{next / 233280d, next});
        }
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
            case 744155868:
                return new haxe.lang.Closure(this, "generate_from_seed", 744155868);
            case 672567756:
                return new haxe.lang.Closure(this, "get_random", 672567756);
            default:
                return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
            }
        }
        public override object __hx_invokeField(string @field, int hash, haxe.root.Array dynargs) {
            switch (hash) {
            case 744155868:
                return generate_from_seed(haxe.lang.Runtime.toDouble(dynargs[0]));
            case 672567756:
                return get_random();
            default:
                return base.__hx_invokeField(@field, hash, dynargs);
            }
        }
    }
}
