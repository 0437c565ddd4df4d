// Library model: mirror of the storage's "library" (Books by book type, TutorialProgress) for the library views.
using System.Collections.Generic;
using GameData.Definitions.LibraryUpgradesDefinition;
using Parsing;

namespace LibraryUpgrades.Models
{
    /// <summary>
    /// Keeps the book dictionary and the tutorial state for the library views. Both are written
    /// only through IModelParser, as events from the "library" branch arrive.
    /// </summary>
    public class Library : AContextEventHandler, INotifyingEntity, IDataCenterModel, IClearable
    {
        public Library(IServiceContainer container) : base(container)
        {
            Books = new Dictionary<LibraryBookType, BookInfo>();
            // From here on, every change under "library" is delivered to HandleContextEvent.
            container.Use<IContextEventDispatcher>().AddHandler("library", this);
        }

        public Dictionary<LibraryBookType, BookInfo> Books { get; set; }
        public TutorialState TutorialProgress { get; set; }

        public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
        {
            List<string> path = new List<string>(splitPropertyName);
            // The first segment is the "library" root itself, so it is dropped and only the path
            // inside the library remains.
            path.RemoveAt(0);
            IModelParser parser = Use<IModelParser>();
            if (path.Count == 0)
            {
                // A change to the whole library replaces everything. A null or non-object value
                // therefore leaves empty Books and a TutorialProgress of None.
                Clear();
                if (propertyValue != null && propertyValue.IsObject)
                    parser.ParseModel(this, null, propertyValue, null, this);
                return;
            }
            string name = path[0];
            // For ["library", "TutorialProgress"], name is "TutorialProgress" and the remaining
            // path is empty. Names other than Books and TutorialProgress are ignored.
            path.RemoveAt(0);
            if (name == "Books")
                parser.ParseProperty(this, p => p.Books, propertyValue, path);
            else if (name == "TutorialProgress")
                parser.ParseProperty(this, p => p.TutorialProgress, propertyValue, path);
        }

        /// <summary>
        /// Restores the empty state through the parser, the same way parsed values are written,
        /// rather than by assigning the properties directly.
        /// </summary>
        public void Clear()
        {
            Use<IModelParser>().ClearDictionary(this, p => p.Books);
            Use<IModelParser>().SetProperty(this, p => p.TutorialProgress, TutorialState.None);
        }
    }
}
