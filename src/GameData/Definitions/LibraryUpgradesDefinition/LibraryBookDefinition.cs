/*
 * Holds one library book's settings as plain settable properties, with BookType and TypeId marked
 * by the StateId attribute. For display, Name echoes TypeId, Description is always empty, InfoType
 * is Non, and InfoDefinition returns the book itself. The book therefore acts as its own
 * definition wherever an IObjectDefinitionDescription is read.
 */
using Assets.Scripts.Gui.Dialog;
using Common.Models;
using GameData.Definitions.LibraryUpgradesDefinition;
using Parsing;
using Guilds.Attributes;
using UnityEngine;

namespace GameData.Definitions.LibraryUpgradesDefinition
{
    public class LibraryBookDefinition : INotifyingEntity, IObjectDefinitionDescription, IDefinition
    {
        [StateId]
        public LibraryBookType BookType { get; set; }

        [StateId]
        public string TypeId { get; set; }

        public int WisdomPoints { get; set; }
        public int MaxForDay { get; set; }
        public GameCurrency Cost { get; set; }
        public float CooldownDuration { get; set; }
        public string IconId { get; set; }
        public string Name { get { return TypeId; } }
        public string Description { get { return string.Empty; } }
        public InfoType InfoType { get { return InfoType.Non; } }
        public IDefinition InfoDefinition { get { return this; } }
    }
}
