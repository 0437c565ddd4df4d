// Quest model: mirrors the storage's quests.<state>.<quest id> (accessible,
// accepted, ready, completed, done, failed).
using System.Collections.Generic;

public class QuestModel : AContextEventHandler, IDataCenterModel
{
    /// <summary>One quest as the quest factory builds it.</summary>
    public class Quest
    {
    }

    /// <summary>
    /// Maps each state name to the set of quest ids whose value in that state is not null. State
    /// sets are created on demand by State and are emptied but never removed.
    /// </summary>
    private readonly Dictionary<string, HashSet<string>> _states = new Dictionary<string, HashSet<string>>();

    public QuestModel(IServiceContainer container) : base(container)
    {
        // Registers for context events under "quests", so HandleContextEvent receives paths in
        // that subtree already split into parts.
        container.Use<IContextEventDispatcher>().AddHandler("quests", this);
    }

    /// <summary>A quest is complete once its conditions are met (completed) or its reward taken (done).</summary>
    public bool IsQuestComplete(string questId)
    {
        return InState("completed", questId) || InState("done", questId);
    }

    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        bool empty = propertyValue == null || propertyValue.IsNull;
        // One part replaces the whole quests object. Two parts (quests, state) replace one state's
        // set. Three parts touch a single quest id: it is removed on a null or missing value and
        // added otherwise. For example, quests.done.q7 with a non-null value adds q7 to the "done"
        // set.
        if (splitPropertyName.Length == 1)
        {
            // Clearing first means states absent from the new object end up with no entry, and
            // InState then answers false for them.
            _states.Clear();
            if (!empty && propertyValue.IsObject)
                foreach (string state in propertyValue.GetPropertyNames())
                    SetState(state, propertyValue[state]);
        }
        else if (splitPropertyName.Length == 2)
            SetState(splitPropertyName[1], propertyValue);
        else if (empty)
            State(splitPropertyName[1]).Remove(splitPropertyName[2]);
        else
            State(splitPropertyName[1]).Add(splitPropertyName[2]);
    }

    private bool InState(string state, string questId)
    {
        HashSet<string> ids;
        // A state never seen answers false without creating an empty set.
        return _states.TryGetValue(state, out ids) && ids.Contains(questId);
    }

    private void SetState(string state, AJSValue value)
    {
        HashSet<string> ids = State(state);
        ids.Clear();
        // A null or non-object value leaves the state empty. Ids whose values are null are skipped
        // too, which matches the removal rule in HandleContextEvent.
        if (value == null || !value.IsObject)
            return;
        foreach (string id in value.GetPropertyNames())
            if (!value[id].IsNull)
                ids.Add(id);
    }

    private HashSet<string> State(string state)
    {
        HashSet<string> ids;
        if (!_states.TryGetValue(state, out ids))
            _states[state] = ids = new HashSet<string>();
        return ids;
    }
}
