// Dragon obstacle prefab script: it knows whether the obstacle's destroy effect is running.
using UnityEngine;

public class DragonObstacle : MonoBehaviour
{
    public bool IsDestroyEffectRunnning;
}
