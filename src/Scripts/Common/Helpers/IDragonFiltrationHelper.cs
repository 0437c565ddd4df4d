/*
 * Every filtering call takes an int filterMask; GetDragonsFilteredList also needs an IDataCenter
 * and returns strings, while the others return IDragonElementData lists. GetElementName maps an
 * int element type to a string.
 */
using System.Collections.Generic;
using Scripts.Gui.Dialog.Wrappers;

namespace Scripts.Common.Helpers
{
    public interface IDragonFiltrationHelper : IViewService, IServiceBase
    {
        List<IDragonElementData> GetDragonDatasListFromDefinitions(int filterMask);
        List<string> GetDragonsFilteredList(IDataCenter dataCenter, int filterMask, bool fromExistingDragons);
        string GetElementName(int elementType);
        List<IDragonElementData> GetFilteredDragonDatasList(int filterMask, bool isBattleDragons = false, IDragonSelectionFilter availabilityFilter = null);
    }
}
