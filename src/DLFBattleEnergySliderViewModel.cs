/// <summary>
/// Tracks the last seen energy value and, on each update, publishes the size of any rise as
/// EnergyIncreased. For example, 10 to 14 reports 4, while 14 to 9 reports nothing but still stores
/// 9. It unsubscribes from the energy event on dispose.
/// </summary>
public class DLFBattleEnergySliderViewModel : ViewModelBase
{
    private DLFEnergyModel _energyContext;
    private int oldEnergyValue = -1;
    
    public DLFBattleEnergySliderViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
        _energyContext = Locator.Player.EnergyModel;
        Use<IDataCenter>().PlayerModel.EnergyModel.EnergyValueUpdated += OnEnergyUpdated;
        oldEnergyValue = _energyContext.Energy;
    }

    public int EnergyIncreased { get; set; }
    void OnEnergyUpdated(int newEnergyValue)
    {
        if (oldEnergyValue < newEnergyValue)
        {
            EnergyIncreased = newEnergyValue - oldEnergyValue;
            PropertyChanged(()=> EnergyIncreased);
        }
        oldEnergyValue = newEnergyValue;
    }

    protected override void OnDispose()
    {
        Use<IDataCenter>().PlayerModel.EnergyModel.EnergyValueUpdated -= OnEnergyUpdated;
        base.OnDispose();
    }
}
