// Armor set prefab script: marks the prefab that holds one armor's pieces.
using UnityEngine;

public class ArmorSet : MonoBehaviour
{
}
