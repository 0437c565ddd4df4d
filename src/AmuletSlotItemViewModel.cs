// Amulet slot view model: a slot of an armour and the amulet in it (null when empty).
public class AmuletSlotItemViewModel : ViewModelBase
{
    public AmuletSlotItemViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    public AmuletDefinition Def { get; set; }
    public int Slot { get; set; }
}
