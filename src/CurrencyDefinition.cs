/*
 * Maps each currency name to the countries and country codes listed under it, so a country code
 * can be turned into a currency.
 */
using System;
using System.Collections.Generic;

public class CurrencyDefinition : BaseDefinition
{
    private Dictionary<string, CurrencyGeo> Data;

    public CurrencyDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    private void Parse(AJSValue hash)
    {
        Data = new Dictionary<string, CurrencyGeo>();

        var currencies = hash.GetPropertyNames();

        foreach (var name in currencies)
        {
            var currency = hash[name];
            Data[name] = new CurrencyGeo();
            Data[name].Countries = new List<string>();
            foreach (var country in currency.GetProperty("countries").ToList())
            {
                Data[name].Countries.Add(country.AsString);
            }

            Data[name].CountryCodes = new List<string>();
            foreach (var countryCode in currency.GetProperty("country_codes").ToList())
            {
                Data[name].CountryCodes.Add(countryCode.AsString);
            }
        }
    }

    /// <summary>
    /// Scans every currency's country_codes list for an exact match and returns the first currency
    /// name found. It returns "USD" when no list contains the code.
    /// </summary>
    public string GetCurrencyByCountryCode(string code)
    {
        foreach (var currencyDef in Data.Keys)
        {
            if (Data[currencyDef].CountryCodes.Contains(code))
                return currencyDef;
        }
        return "USD";
    }
}
