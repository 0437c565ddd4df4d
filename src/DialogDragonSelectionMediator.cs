// DialogDragonSelectionMediator: only its list entry type, DragonElement, which the code builds (Helper).
using System;

public class DialogDragonSelectionMediator
{
    /// <summary>One owned dragon of the selection list; the filter, when given, sets its availability.</summary>
    public class DragonElement : DragonModelData1
    {
        public DragonElement(DragonObjectModel dragon, IDataCenter dataCenter, IDragonSelectionFilter filter, Action<IDragonElementData> onSelectedChange)
            : base(dragon, dataCenter)
        {
            if (filter != null)
                Availability = filter.CheckDragon(dragon);
            if (onSelectedChange != null)
                OnSelectedChange += onSelectedChange;
        }
    }
}
