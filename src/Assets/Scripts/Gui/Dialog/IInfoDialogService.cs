/*
 * Dialog contract that shows an info dialog for a definition description, with a null parent by
 * default, and checks whether that is possible.
 */
using UnityEngine;

namespace Assets.Scripts.Gui.Dialog
{
    internal interface IInfoDialogService : IViewService, IServiceBase
    {
        void ShowInfoDialog(IObjectDefinitionDescription description, GameObject parent = null);
        bool CanShowInfoDialog(IObjectDefinitionDescription description);
    }
}
