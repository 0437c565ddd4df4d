// PricepointSettingsDefinition: the price point settings (pricepoint_settings): the rounding steps of in-app amounts.
using System.Collections.Generic;

public class PricepointSettingsDefinition : BaseDefinition
{
    public PricepointSettingsDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        RoundData = new List<PricepointSettingsVO>();
        AJSValue rounds = hash.HasProperty("round_data") ? hash["round_data"] : null;
        if (rounds == null || rounds.IsNull)
        {
            return;
        }
        foreach (AJSValue round in rounds.ToList())
        {
            RoundData.Add(new PricepointSettingsVO { Max = round["max"].AsInt, Baze = round["baze"].AsInt });
        }
    }

    /// <summary>Read in order: the first step whose Max exceeds an amount rounds it up to a multiple of Baze.</summary>
    public List<PricepointSettingsVO> RoundData { get; private set; }
}
