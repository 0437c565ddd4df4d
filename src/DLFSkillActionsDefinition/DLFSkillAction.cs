// Stand-in for the game's DLFSkillAction: one battle skill action, the dragon animation and effect it plays.
namespace DLFSkillActionsDefinition
{
    public class DLFSkillAction
    {
        public DLFSkillAction(AJSValue hash)
        {
            DragonAnimName = hash.HasProperty("dragon_anim_name") ? hash["dragon_anim_name"].AsString : null;
            FXName = hash.HasProperty("fx_name") ? hash["fx_name"].AsString : null;
            FXSpawnPointName = hash.HasProperty("fx_spawn_point_name") ? hash["fx_spawn_point_name"].AsString : null;
        }

        public string DragonAnimName { get; private set; }
        public string FXName { get; private set; }
        public string FXSpawnPointName { get; private set; }
    }
}
