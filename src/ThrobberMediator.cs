// Throbber: the spinner shown while something loads; callers only show or
// hide its object.
using UnityEngine;

public class ThrobberMediator : MonoBehaviour
{
}
