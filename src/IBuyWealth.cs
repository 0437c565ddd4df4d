// IBuyWealth: buys an in-app product by its shop type id, one purchase at a time; OnFinished reports the end, paid or not.
using System;

public interface IBuyWealth
{
	event Action<IBuyWealth> OnFinished;

	void Buy(string typeId, PricepointVO pricepoint = null);
}
