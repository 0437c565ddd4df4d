// ExchangeRateDefinition section: the resource exchange rates (exchange_rate_table). Nothing on the C# side reads its fields; the shared logic reads the same data from its own copy.
using System.Collections.Generic;

public class ExchangeRateDefinition : BaseDefinition
{
    public ExchangeRateDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
