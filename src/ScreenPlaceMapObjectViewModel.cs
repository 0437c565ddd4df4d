/*
 * Holds the placement result and an optional dragon for the placement screen. Init rejects null.
 * Cancel clears an object transfer only while one is in progress. MoveToArchipelago opens the map
 * in transfer mode when a dragon is set, or the normal map otherwise.
 */
using System;

public class ScreenPlaceMapObjectViewModel : ViewModelBase
{
    private DragonObjectModel _dragon;

    public ScreenPlaceMapObjectViewModel(Container container, IViewModelFactory factory): base(container, factory)
    {
    }

    public PlaceDialogResult PlaceResult { get; set; }

    public void Init(DragonObjectModel dragon)
    {
        if (dragon == null)
        {
            throw new ArgumentNullException("dragon");
        }
        _dragon = dragon;
    }

    public void Cancel()
    {
        IObjectTransferService service = Use<IObjectTransferService>();
        if (service.TransferInProgress)
        {
            service.ClearObject();
        }
    }

    public void MoveToArchipelago()
    {
        IScreenMapServices service = Use<IScreenMapServices>();
        if (_dragon != null)
        {
            service.ShowMapInTransferMode(_dragon);
        }
        else
        {
            service.ShowMap(false);
        }
    }
}
