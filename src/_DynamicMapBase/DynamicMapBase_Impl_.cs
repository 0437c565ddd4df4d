// DynamicMapBase_Impl_ under the name the files with `using haxe.root;`
// reach (_DynamicMapBase.DynamicMapBase_Impl_): haxe.root._DynamicMapBase.DynamicMapBase_Impl_, nothing added.
namespace _DynamicMapBase
{
	public class DynamicMapBase_Impl_ : global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_
	{
	}
}
