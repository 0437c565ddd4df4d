/*
 * Read-only dragon slot data for views. Changed is a parameterless Action, so handlers learn
 * nothing from the event itself and must re-read the properties.
 */
using Common.Models;
using System;

namespace Assets.Scripts.GameData.ViewModels
{
    public interface IDragonSlotData
    {
        event Action Changed;

        int Id { get; }
        bool IsSelected { get; }
        bool IsSubstituted { get; }
        string DragonName { get; }
        string IconId { get; }
        int DragonElements { get; }
        GameCurrency SubstitutionCost { get; }
    }
}
