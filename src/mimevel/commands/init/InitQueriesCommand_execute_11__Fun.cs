/*
 * Computes the real balance cost of missing resources. Its one argument, taken from the double
 * slot when the object slot holds Runtime.undefined, goes to market.calculateMissingResources, and
 * that result goes to calculateResourcesRealBalanceCost.
 */
using mimevel.core;
using haxe.root;

namespace mimevel.commands.init
{
    public class InitQueriesCommand_execute_11__Fun : global::haxe.lang.Function
    {
        public static global::mimevel.commands.init.InitQueriesCommand_execute_11__Fun __hx_current;

        public InitQueriesCommand_execute_11__Fun() : base(1, 1)
        {
        }


        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
        {
        	object item = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) );
            return global::haxe.root.globals.context.market.calculateResourcesRealBalanceCost(global::haxe.root.globals.context.market.calculateMissingResources(item));
        }
		
    }
}
