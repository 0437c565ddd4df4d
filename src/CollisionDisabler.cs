// Camera collision disabler: the component on the map camera that IGameCamera hands out.
using UnityEngine;

public class CollisionDisabler : MonoBehaviour
{
}
