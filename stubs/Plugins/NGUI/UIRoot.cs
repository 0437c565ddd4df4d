// Stand-in for NGUI: UIRoot, marks the top of a UI hierarchy.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
