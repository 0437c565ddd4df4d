// Breeding cave state, as ChooseBreedingViewModel gives it: no island, cave not cleared, busy, ready.
namespace Assets.Scripts.GameData.Models
{
    public enum BreedingState
    {
        NoIsland,
        NotCleaned,
        Busy,
        ReadyToGo
    }
}
