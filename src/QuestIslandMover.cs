// Quest island prefab script: the map cell (port) the island sails to while it is enabled.
using UnityEngine;

public class QuestIslandMover : MonoBehaviour
{
    public Vector3 Port;
}
