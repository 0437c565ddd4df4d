// DLFSkillAction: one battle skill action, the dragon animation and effect it plays.
namespace DLFSkillActionsDefinition
{
    public class DLFSkillAction
    {
        public DLFSkillAction(AJSValue hash)
        {
            DragonAnimName = hash.HasProperty("dragon_anim_name") ? hash["dragon_anim_name"].AsString : null;
            FXName = hash.HasProperty("fx_name") ? hash["fx_name"].AsString : null;
            FXSpawnPointName = hash.HasProperty("fx_spawn_point_name")
                ? (DLFSkillDefiition.SpawnPointNames)System.Enum.Parse(typeof(DLFSkillDefiition.SpawnPointNames), hash["fx_spawn_point_name"].AsString, true)
                : DLFSkillDefiition.SpawnPointNames.Center;
        }

        public string DragonAnimName { get; private set; }
        public string FXName { get; private set; }
        /// <summary>The point on the dragon the effect is set on (Center when not given).</summary>
        public DLFSkillDefiition.SpawnPointNames FXSpawnPointName { get; private set; }
    }
}
