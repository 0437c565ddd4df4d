/*
 * Reads an amplifier's values, keyed by integer, and its optional collect reward currency in the
 * constructor. amplify_values is required; rewards and its collect entry are optional, and
 * CollectReward stays null without them.
 */
using System.Collections.Generic;
using Assets.Scripts.GameData.Definitions;
using Common.Models;

public class AmplifierDefinition : MapObjectDefinition
{
    public AmplifierDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        AmplifyValues = new Dictionary<int, int>();
        AJSValue amplifyValueAjsValue = hash["amplify_values"];
        foreach (string prop in amplifyValueAjsValue.GetPropertyNames())
        {
            // Keys are parsed with int.Parse, so a non-numeric key throws FormatException. For
            // example, "2": 5 stores AmplifyValues[2] = 5.
            AmplifyValues[int.Parse(prop)] = amplifyValueAjsValue[prop].AsInt;
        }

        if (hash.HasProperty("rewards"))
        {
            AJSValue rewardPropValue = hash["rewards"];
            if (rewardPropValue.HasProperty("collect"))
            {
                CollectReward = new GameCurrency(rewardPropValue["collect"]);
            }
        }
    }

    public Dictionary<int, int> AmplifyValues { get; private set; }

    public GameCurrency CollectReward { get; private set; }
}
