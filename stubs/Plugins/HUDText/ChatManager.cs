// Stand-in for the chat example of the HUD Text add-on of NGUI: ChatManager, the scene's register of the chat participants whose floating labels show what they say.
using System.Collections.Generic;
using UnityEngine;

public class ChatManager : MonoBehaviour
{
    public static ChatManager instance;

    private readonly List<ChatParticipant> mParticipants = new List<ChatParticipant>();

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    public void AddParticipant(ChatParticipant participant)
    {
        if (!mParticipants.Contains(participant)) mParticipants.Add(participant);
    }
}
