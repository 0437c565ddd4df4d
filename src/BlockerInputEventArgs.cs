// GUI framework: a pointer event caught by the input blocker behind a uGUI
// view, with its kind.
using UnityEngine.EventSystems;

public class BlockerInputEventArgs
{
    public BlockerInputEventArgs(EventTriggerType type, PointerEventData eventData)
    {
        Type = type;
        EventData = eventData;
    }

    public EventTriggerType Type { get; private set; }

    public PointerEventData EventData { get; private set; }
}
