/*
 * View-side timer contract. Subscribe's once flag defaults to false, and subscriptions are
 * released per view model, optionally per method, or per view.
 */
using Assets.Scripts.GameData.Models;
using Parsing;
using System;

namespace Assets.Scripts.Gui.CrossPromo
{
    internal interface ITimersService : IViewService, IServiceBase
    {
        void Subscribe(double interval, Action method, bool once = false);
        void TryRelease(IViewModel viewModel, Action method = null);
        void TryRelease(IView view);
    }
}
