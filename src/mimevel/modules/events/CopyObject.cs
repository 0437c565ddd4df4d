// CopyObject under the name mimevel.modules.events.CopyObject: the global CopyObject, nothing added.
namespace mimevel.modules.events
{
	public class CopyObject : global::CopyObject
	{
	}
}
