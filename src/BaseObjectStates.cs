/// <summary>State ids the shared logic gives map items, eggs, dragons and islands.</summary>
public enum BaseObjectStates
{
    HABITAT_UNDER_CONSTR = 0,
    HABITAT_BUILDED = 1,
    HABITAT_LEVEL_UP = 2,
    HABITAT_CASH = 3,
    HABITAT_FULFILLED = 4,
    EGG_UNDER_INCUBATION = 0,
    DRAGON_HATCHED = 1,
    DRAGON_BABY = 2,
    CLOSED = 0,
    ISLAND_BUILDED = 2,
}
