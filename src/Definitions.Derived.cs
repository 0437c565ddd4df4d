// Definitions' joins: the sections other code reads under other names.
using System.Collections.Generic;
using System.Linq;
using GameData.Definitions.EventManager;

public partial class Definitions
{
    private HiddenEventTable mHiddenEventTable;

    /// <summary>The pack sale section (events.pack).</summary>
    public PackSaleDefinition PacksDefinition
    {
        get { return PackSale; }
    }

    /// <summary>The hidden events among Events, made on first use.</summary>
    public HiddenEventTable HiddenEventTable
    {
        get { return mHiddenEventTable ?? (mHiddenEventTable = new HiddenEventTable(Events)); }
    }

    private DLFSkillActionsDefinition.SkillActionsDefinition mSkillActions;

    /// <summary>The skill actions of the dlf section (dlf.skill_actions), made on first use; null without them.</summary>
    public DLFSkillActionsDefinition.SkillActionsDefinition SkillActionsDefinition
    {
        get
        {
            if (mSkillActions == null && _scriptObject != null && _scriptObject.HasProperty("dlf") && _scriptObject["dlf"].HasProperty("skill_actions"))
                mSkillActions = _mDefGenerator.GenerateDefinition<DLFSkillActionsDefinition.SkillActionsDefinition>("skill_actions", _scriptObject["dlf"]["skill_actions"]);
            return mSkillActions;
        }
    }

    /// <summary>The events active at time (seconds).</summary>
    public IEnumerable<EventDefinition> GetEvents(double time)
    {
        return Events == null ? Enumerable.Empty<EventDefinition>() : Events.Values.Where(e => e.IsActive(time)).ToList();
    }

    /// <summary>The first event active now that is not hidden; null when none.</summary>
    public EventDefinition GetFirstActiveEvent()
    {
        return GetEvents(TimeProvider.Instance.GetTime() / 1000.0).FirstOrDefault(e => !(e is HiddenEventDefinition));
    }
}
