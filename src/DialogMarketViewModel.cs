// Shop dialog view model: how the shop was left and what was picked, the "new" labels (IMarketNewLabelHandler) and the egg sale.
using System.Linq;

public class DialogMarketViewModel : ViewModelBase
{
	public DialogMarketViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
	{
	}

	public DialogResult Result { get; set; }

	public BaseDefinition SelectedItem { get; set; }

	/// <summary>The tutorial keeps the player inside the category it opened.</summary>
	public bool RestrictBack
	{
		get { return TutorialModel.InTutorial; }
	}

	public new T Use<T>() where T : class, IServiceBase
	{
		return base.Use<T>();
	}

	public bool ShouldAddNewLable(BaseDefinition definition)
	{
		return Use<IMarketNewLabelHandler>().ShouldAddNewLable(definition);
	}

	public void MarkElementKnown(ObjectDefinition definition)
	{
		Use<IMarketNewLabelHandler>().MarkElementKnown(definition);
	}

	public void Save()
	{
		Use<IMarketNewLabelHandler>().Save();
	}

	/// <summary>An active market sale gives an egg (a dragon) a price of its own.</summary>
	public bool AnyEggSale()
	{
		MarketSaleDefinition sale = Use<IActiveEventsHolder>().GetActiveMarketEvent();
		if (sale == null)
			return false;
		Definitions defs = Use<IDataCenter>().Definitions;
		return sale.MapItemOverrides.Any(p => p.Value.BuyCost != null && defs.GetDefinition(p.Key) is DragonDefinition);
	}

	/// <summary>The index of the first dragon among the items, 0 when there is none.</summary>
	public int FindFirstDragonIndex(BaseDefinition[] items)
	{
		for (int i = 0; i < items.Length; i++)
			if (items[i] is DragonDefinition)
				return i;
		return 0;
	}
}
