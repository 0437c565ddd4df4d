// CopyObject under the name mimevel.modules._Reason.CopyObject: the global CopyObject, nothing added.
namespace mimevel.modules._Reason
{
	public class CopyObject : global::CopyObject
	{
	}
}
