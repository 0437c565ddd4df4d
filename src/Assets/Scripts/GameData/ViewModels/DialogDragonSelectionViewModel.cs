/*
 * Declares a dialog view model that only forwards its container and factory to the base.
 */
using System;

namespace Assets.Scripts.GameData.ViewModels
{
  public class DialogDragonSelectionViewModel : ViewModelBase,IDisposable
  {
      public DialogDragonSelectionViewModel(Container container, IViewModelFactory factory) : base(container, factory) {}
  }
}
