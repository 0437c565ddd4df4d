// Progress bar widget base (the armour info dialog holds one but sets it through its sprite and label).
using UnityEngine;

public class AProgressBar : MonoBehaviour
{
}
