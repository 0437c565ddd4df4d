// Stand-in for the game's armor set prefab script: marks the prefab that holds one armor's pieces.
using UnityEngine;

public class ArmorSet : MonoBehaviour
{
}
