// Stand-in for NGUI (example scripts): DragDropItem, an item that a drop surface copies from its prefab.
using UnityEngine;

public class DragDropItem : MonoBehaviour
{
    public GameObject prefab;
}
