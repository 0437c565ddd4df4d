// Element filter: a row of NGUI toggles, the first for all elements (0), toggle i for element bit 1 << (i - 1); a change runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class ElementsFilterMediator : MonoBehaviour
{
    [SerializeField] private List<UIToggle> mToggles = new List<UIToggle>();

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public ElementsTableDefinition Table { get; private set; }
    public int SelectedElement { get; private set; }

    public void Init(ElementsTableDefinition table, int selectedElement = 0)
    {
        Table = table;
        SelectedElement = selectedElement;
        for (int i = 0; i < mToggles.Count; i++)
        {
            // Copies for the lambda, so each toggle reports its own position and element.
            int index = i;
            // Toggles 0, 1, 2 and 3 map to the elements 0, 1, 2 and 4.
            int element = i == 0 ? 0 : 1 << (i - 1);
            // Only the toggle matching selectedElement starts on; a value that matches no toggle
            // leaves them all off.
            mToggles[i].value = element == selectedElement;
            mToggles[i].onChange.Add(new EventDelegate(() => Select(index, element)));
        }
    }

    public void SetActiveInput(bool active)
    {
        // Switches off only the toggle components; their values and the selection stay as they
        // are.
        mToggles.ForEach(t => t.enabled = active);
    }

    private void Select(int index, int element)
    {
        // Skips a toggle being turned off and a repeat of the current element, so onChange fires
        // only when the selection really changes.
        if (element == SelectedElement || !mToggles[index].value)
            return;
        SelectedElement = element;
        EventDelegate.Execute(onChange);
    }
}
