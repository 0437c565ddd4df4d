// Stand-in for the game's Android alarm (local notification) plug-in: there is no Android here, so it
// does nothing, as on a platform that has none.
using UnityEngine;

public class AndroidAlarmNotificationService : MonoBehaviour
{
}
