// GUI framework: the button and widget callbacks a view has mapped, so
// that they can all be taken off again.
using System.Collections.Generic;

public class EventMap
{
    private readonly List<KeyValuePair<List<EventDelegate>, EventDelegate>> _mapped =
        new List<KeyValuePair<List<EventDelegate>, EventDelegate>>();

    public void Map(List<EventDelegate> list, EventDelegate.Callback callback)
    {
        var del = new EventDelegate(callback);
        list.Add(del);
        _mapped.Add(new KeyValuePair<List<EventDelegate>, EventDelegate>(list, del));
    }

    public void UnmapAll()
    {
        foreach (var pair in _mapped)
            pair.Key.Remove(pair.Value);
        _mapped.Clear();
    }
}
