using UnityEngine;

/// <summary>
/// Stand-in for the game's log sender component: the object the user-event requests are sent
/// through. Events reach the log through the UserEventLog senders; this component only marks that
/// the senders are set up, so a reload finds it and does not register them twice.
/// </summary>
public class LogSender : MonoBehaviour
{
}
