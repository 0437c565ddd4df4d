// DragonPreview: the component of the ObjectPreviewSettings prefab that the
// dragon preview reads; it holds nothing the build uses.
using UnityEngine;

public class DragonPreview : MonoBehaviour
{
}
