// SkillActionsDefinition: the battle skill actions table, each action by id.
using System.Collections.Generic;

namespace DLFSkillActionsDefinition
{
    public class SkillActionsDefinition : BaseDefinition
    {
        /// <summary>
        /// Each top-level property of hash becomes one DLFSkillAction, built from its own sub-hash
        /// and keyed by the property name. SkillActions is assigned only here.
        /// </summary>
        public SkillActionsDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
        {
            SkillActions = new Dictionary<string, DLFSkillAction>();
            foreach (var id in hash.GetPropertyNames())
                SkillActions[id] = new DLFSkillAction(hash[id]);
        }

        public Dictionary<string, DLFSkillAction> SkillActions { get; private set; }
    }
}
