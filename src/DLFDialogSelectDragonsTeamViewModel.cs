// DLFDialogSelectDragonsTeamViewModel: the battle team being chosen (up to three of the dragons that can fight, starting from the player's team), the list filtered by element, and saving the team (shared logic DLFSetBattleTeam).
using System.Collections.Generic;
using System.Linq;

public class DLFDialogSelectDragonsTeamViewModel : ViewModelBase
{
    private const int TeamSize = 3;

    // One slot model a dragon, kept while the dialog is open: the slots match dragons by reference.
    private readonly Dictionary<int, DragonModelData3> mSlotModels = new Dictionary<int, DragonModelData3>();
    private List<IDragonElementData> mAllDragons = new List<IDragonElementData>();

    public DLFDialogSelectDragonsTeamViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
        // Nothing is pushed to the view before Initialize has set its slots up (RecreateDragons).
        CanRefreshBindings = false;
        RenderTextureCamera = Use<IScreenMapServices>().DragonPreviewCamera;
        SelectedDragonIds = new List<int>(Use<IDataCenter>().PlayerModel.BattleTeam);
        FilteredDragons = new IDragonElementData[0];
    }

    public DragonPreviewCamera RenderTextureCamera { get; private set; }

    /// <summary>The element mask of the list's filter; 0 shows every element.</summary>
    public int FilterIndex { get; set; }

    public List<int> SelectedDragonIds { get; private set; }

    public IDragonElementData[] FilteredDragons { get; private set; }

    public IList<DragonModelData3> DragonsViewModels
    {
        get { return SelectedDragonIds.Select(id => mSlotModels[id]).ToList(); }
    }

    public bool IsApplyEnabled
    {
        get { return SelectedDragonIds.Count > 0; }
    }

    /// <summary>Reads the dragons that can fight again; team dragons the player no longer has drop out.</summary>
    public void RecreateDragons()
    {
        IDataCenter dataCenter = Use<IDataCenter>();
        mSlotModels.Clear();
        mAllDragons = new List<IDragonElementData>();
        foreach (DragonObjectModel dragon in dataCenter.ModelsPool.BattleDragons)
        {
            DragonModelData3 slotModel = new DragonModelData3(dragon);
            mSlotModels[dragon.ItemId] = slotModel;
            DragonModelData1 element = new DragonModelData1(dragon, dataCenter);
            element.Availability = slotModel.Availability;
            mAllDragons.Add(element);
        }
        SelectedDragonIds.RemoveAll(id => !mSlotModels.ContainsKey(id));
        CanRefreshBindings = true;
        UpdateFilterIndex();
        TeamChanged();
    }

    public void UpdateFilterIndex()
    {
        FilteredDragons = mAllDragons.Where(d => FilterIndex == 0 || (d.Elements & FilterIndex) != 0).ToArray();
        PropertyChanged(() => FilteredDragons);
    }

    public void AddDragonToList(int dragonId)
    {
        if (SelectedDragonIds.Contains(dragonId) || SelectedDragonIds.Count >= TeamSize || !mSlotModels.ContainsKey(dragonId))
            return;
        SelectedDragonIds.Add(dragonId);
        TeamChanged();
    }

    public void RemoveDragonFromList(int dragonId)
    {
        if (SelectedDragonIds.Remove(dragonId))
            TeamChanged();
    }

    /// <summary>Saves the chosen dragons as the player's battle team.</summary>
    public void AcceptTeam()
    {
        Locator.SharedController.OnAction("DLFSetBattleTeam", new Dictionary<string, object> { { "dragon_ids", SelectedDragonIds.ToArray() } });
    }

    private void TeamChanged()
    {
        PropertyChanged(() => DragonsViewModels);
        PropertyChanged(() => IsApplyEnabled);
    }
}
