/*
 * Tutorial progress with explicit values None 0, Started 1 and Finished 2.
 */
namespace LibraryUpgrades.Models
{
    public enum TutorialState
    {
        None = 0,
        Started = 1,
        Finished = 2
    }
}
