/*
 * View model for the library level-up scenario dialog, exposing one property: whether the library
 * tutorial is finished, read from the data center.
 */
using GameData.Definitions;
using LibraryUpgrades.Models;
using Newtonsoft.Json.Linq;

public class DialogLibraryLevelUpScenarioViewModel : ViewModelBase
{
    //#####################################################
    //			public fields and properties
    //#####################################################

    public bool TutorialFinished
    {
        // Evaluated on every get rather than cached, so it always reports the current tutorial
        // progress.
        get { return this.Use<IDataCenter>().Library.TutorialProgress == TutorialState.Finished; }
    }

    //#####################################################
    //			public methods
    //#####################################################	

    public DialogLibraryLevelUpScenarioViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {

    }
}
