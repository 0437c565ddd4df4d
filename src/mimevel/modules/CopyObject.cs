// CopyObject under the name mimevel.modules.CopyObject: the global CopyObject, nothing added.
namespace mimevel.modules
{
	public class CopyObject : global::CopyObject
	{
	}
}
