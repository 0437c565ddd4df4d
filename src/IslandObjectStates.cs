// Island state ids: building up (a timer runs), ready to be summoned, summoned (BaseObjectStates.ISLAND_BUILDED).
public static class IslandObjectStates
{
    public const int Buildup = 0;
    public const int Summon = 1;
    public const int Builded = (int)BaseObjectStates.ISLAND_BUILDED;
}
