// Library grade list row view model: one level of a parameter for a dragon.
using GameData.Definitions.LibraryUpgradesDefinition;

public class LibraryDragonGradeItemViewModel : ViewModelBase
{
    public LibraryDragonGradeItemViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    public DragonObjectModel Model { get; set; }
    public LibraryUpgradeParameter GradeParameter { get; set; }
    public int Level { get; set; }

    public LibraryUpgradeLevelDefinition LevelDef
    {
        get { return Use<IDataCenter>().Definitions.LibraryUpgrades.Parameters[GradeParameter].Levels[Level]; }
    }

    public bool IsReached
    {
        get { return Model.LibraryUpgrades[GradeParameter].Level >= Level; }
    }
}
