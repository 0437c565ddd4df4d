// Stand-in for the game's Android remote (push) notification plug-in: there is no Android here, so it
// does nothing, as on a platform that has none.
using UnityEngine;

public class AndroidRemoteNotificationService : MonoBehaviour
{
}
