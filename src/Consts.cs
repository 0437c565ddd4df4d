// Consts: the state ids of a map object as the shared logic gives them (see BaseObjectStates).
public static class Consts
{
    public static class ObjectState
    {
        public const int BUILDING = (int)BaseObjectStates.HABITAT_UNDER_CONSTR;
        public const int READY = (int)BaseObjectStates.HABITAT_BUILDED;
    }
}
