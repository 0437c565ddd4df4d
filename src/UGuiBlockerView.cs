// GUI framework: the uGUI input blocker behind a popup, which reports the pointer events it catches.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UGuiBlockerView : MonoBehaviour
{
    public event Action<BlockerInputEventArgs> OnInput;

    public void Catch(EventTriggerType type, PointerEventData eventData)
    {
        if (OnInput != null)
            OnInput(new BlockerInputEventArgs(type, eventData));
    }
}
