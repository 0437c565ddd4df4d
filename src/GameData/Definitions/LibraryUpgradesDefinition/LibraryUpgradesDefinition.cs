/*
 * Root definition for library upgrades: upgrade parameters, books and library options. After the
 * base constructor, it hands itself and the hash to the IModelParser taken from the service
 * container, and that parser fills these properties.
 */
using System.Collections.Generic;
using GameData.Definitions.LibraryUpgradesDefinition;
using Parsing;

namespace GameData.Definitions.LibraryUpgradesDefinition
{
    public class LibraryUpgradesDefinition : BaseDefinition, INotifyingEntity
    {

        public LibraryUpgradesDefinition(string typeId, AJSValue hash, IDefGenerator generator, IServiceContainer container)
            : base(typeId, hash, generator)
        {
            Parameters = new Dictionary<LibraryUpgradeParameter, LibraryUpgradeParameterDefinition>();
            Books = new Dictionary<LibraryBookType, LibraryBookDefinition>();
            // Parameters and Books already exist as empty dictionaries when ParseDef runs.
            // LibraryOptions has no default, so it stays null unless the parser sets it.
            container.Use<IModelParser>().ParseDef(this, hash);
        }

        public Dictionary<LibraryUpgradeParameter, LibraryUpgradeParameterDefinition> Parameters { get; set; }

        public Dictionary<LibraryBookType, LibraryBookDefinition> Books { get; set; }
        public LibraryOptionsDefinition LibraryOptions { get; set; }
    }
}
