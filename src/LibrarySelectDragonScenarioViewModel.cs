// LibrarySelectDragonScenarioViewModel: the change of dragon in the library dialog, among the dragons the library may upgrade now.
using System.Linq;

public class LibrarySelectDragonScenarioViewModel : ViewModelBase
{
    public LibrarySelectDragonScenarioViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    public DialogLibraryViewModel DialogLibraryVm { get; set; }

    /// <summary>Moves the library dialog to the next available dragon that the library's filter keeps (the first after the last).</summary>
    public void SelectNextDragon()
    {
        var filter = new LibraryOpenDialogScenarioViewModel.LibraryDragonFilter(new DragonSelectionFilter
        {
            Level = Use<IDataCenter>().Definitions.LibraryUpgrades.LibraryOptions.MinLevel
        });
        var dragons = filter.GetSuitableDragons(Use<IDataCenter>().ModelsPool.Dragons)
            .Where(dragon => filter.CheckDragon(dragon) == DragonAvailability.Available).ToList();
        if (dragons.Count == 0)
            return;
        DialogLibraryVm.DragonModel = dragons[(dragons.IndexOf(DialogLibraryVm.DragonModel) + 1) % dragons.Count];
    }
}
