// Library level-up result dialog view model: the dragon, parameter and quality being rolled.
using GameData.Definitions.LibraryUpgradesDefinition;

public class DialogGradeResultViewModel : ViewModelBase
{
    public DialogGradeResultViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    public DragonObjectModel Model { get; set; }
    public LibraryUpgradeParameter GradeParamater { get; set; }
    public LibraryUpgradeQuality Quality { get; set; }
}
