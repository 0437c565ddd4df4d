// Tokens model: mirrors the storage's "tokens" (each dragon type's token ids).
using System.Collections.Generic;
using System.Linq;

public class TokensModel : AContextEventHandler, IDataCenterModel
{
    public TokensModel(IServiceContainer container) : base(container)
    {
        Tokens = new Dictionary<string, List<string>>();
        // Registers for the "tokens" storage property; the dispatcher then calls
        // HandleContextEvent with each change.
        container.Use<IContextEventDispatcher>().AddHandler("tokens", this);
    }

    public Dictionary<string, List<string>> Tokens { get; private set; }

    public int TokensCount
    {
        // Adds up the ids across all dragon types, counting duplicates.
        get { return Tokens.Values.Sum(t => t.Count); }
    }

    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        bool empty = propertyValue == null || propertyValue.IsNull;
        // A one-part path replaces the whole section: the map is cleared and rebuilt, and a null
        // or non-object value leaves it empty.
        if (splitPropertyName.Length == 1)
        {
            Tokens.Clear();
            if (!empty && propertyValue.IsObject)
                foreach (string dragon in propertyValue.GetPropertyNames())
                    Set(dragon, propertyValue[dragon]);
        }
        else if (splitPropertyName.Length == 2)
            Set(splitPropertyName[1], propertyValue);
    }

    private void Set(string dragonTypeId, AJSValue value)
    {
        if (value == null || value.IsNull)
        {
            // A null value removes that dragon type.
            Tokens.Remove(dragonTypeId);
            return;
        }
        // Replaces the whole list; for example, ["a","b"] gives a list of two ids.
        Tokens[dragonTypeId] = value.ToList().Select(v => v.AsString).ToList();
    }
}
