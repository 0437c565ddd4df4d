// ToggleSwitcher: a widget group (a perk's stars) switched on and off by the prefab; no code drives it.
using UnityEngine;

namespace Assets.Scripts.Gui.Dialog.MesageBox
{
    public class ToggleSwitcher : MonoBehaviour
    {
    }
}
