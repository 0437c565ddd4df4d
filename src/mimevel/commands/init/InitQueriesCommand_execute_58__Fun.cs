/*
 * Backs armors.calculateRequiredXP: the first argument becomes an int level, the second a string
 * element name, each read from the double slot when the object slot holds Runtime.undefined. It
 * then calls armors.calculateRequiredXP with the "dlf", "armor_augment" definitions passed through
 * CopyObject.copyObject.
 */
using System;

using mimevel.core;
using haxe.root;

namespace mimevel.commands.init
{
    public class InitQueriesCommand_execute_58__Fun : global::haxe.lang.Function
    {
        public static global::mimevel.commands.init.InitQueriesCommand_execute_58__Fun __hx_current;

        public InitQueriesCommand_execute_58__Fun() : base(2, 1)
        {
        }
        
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
        {
        	string elementName = __fn_dyn2 == global::haxe.lang.Runtime.undefined ? global::haxe.lang.Runtime.toString(((object) (__fn_float2) )) : global::haxe.lang.Runtime.toString(__fn_dyn2);
        	// The (int) cast truncates toward zero, so a level of 3.9 in the double slot becomes
        	// 3.
        	int level = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((int) (__fn_float1) ) : global::haxe.lang.Runtime.toInt(__fn_dyn1);

            return global::haxe.root.globals.context.map.dragons.armors.calculateRequiredXP(CopyObject.copyObject<object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"dlf", "armor_augment"}))), level, elementName);
        }
    }
}
