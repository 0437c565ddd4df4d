/*
 * Describes a farm map object whose crops are listed by id under crops, each with optional cost
 * and food multipliers. The constructor records only the crop ids and multipliers. SetCrops must
 * be called afterwards with the crop definitions, because it resolves the ids and works out each
 * crop's scaled buy cost and food value. Until then Crops is null and CropsCost and CropsFood are
 * empty.
 */
using System.Collections.Generic;
using Common.Models;

public class FarmDefinition : MapObjectDefinition
{

    public FarmDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    public Dictionary<string, CropDefinition> Crops { get; private set; }

    /// <summary>
    /// Set in Parse from the crops property names; SetCrops depends on it, so Parse must have run
    /// first.
    /// </summary>
    private List<string> mCropNames;

    public Dictionary<string, GameCurrency> CropsCost = new Dictionary<string, GameCurrency>();
    public Dictionary<string, int> CropsFood = new Dictionary<string, int>();

    private Dictionary<string, float> mDictionaryCostMultipliers = new Dictionary<string, float>();
    private Dictionary<string, float> mDictionaryFoodMultipliers = new Dictionary<string, float>();

    public List<string> CropIds
    {
        get { return mCropNames; }
    }

    protected void Parse(AJSValue hash)
    {
        var cropValue = hash["crops"];
        mCropNames = cropValue.GetPropertyNames();
        foreach (var cropName in mCropNames)
        {
            var cropProperty = cropValue[cropName];
            if (cropProperty.HasProperty("multiplier_cost"))
            {
                AddToDictionaryMultipliers(cropName, cropProperty, "multiplier_cost", mDictionaryCostMultipliers);
            }

            if (cropProperty.HasProperty("multiplier_food"))
            {
                AddToDictionaryMultipliers(cropName, cropProperty, "multiplier_food", mDictionaryFoodMultipliers);
            }
        }
    }

    /// <summary>
    /// Keeps the first value stored for a crop and ignores any later one. The number is narrowed
    /// from AsNumber to float.
    /// </summary>
    void AddToDictionaryMultipliers(string cropName, AJSValue crop, string property, Dictionary<string, float> mDictionaryMult)
    {
        var multProp = crop.GetProperty(property);

        if (!mDictionaryMult.ContainsKey(cropName))
        {
            mDictionaryMult.Add(cropName, (float)multProp.AsNumber);
        }
    }

    public override string ToString()
    {
        var crops = string.Empty;
        if (Crops != null)
        {
            foreach (CropDefinition cropDef in Crops.Values)
            {
                crops += cropDef.Name + " ";
            }
        }
        return "farm " + Name + " (crops: " + crops + ")";
    }

    /// <summary>
    /// Only crops whose TypeId is listed in this farm are kept. Every listed id must be among the
    /// supplied crops, or the Crops[cropName] lookups below throw KeyNotFoundException.
    /// </summary>
    public void SetCrops(IEnumerable<CropDefinition> crops)
    {
        Crops = new Dictionary<string, CropDefinition>();
        foreach (var crop in crops)
            if (mCropNames.Contains(crop.TypeId))
                Crops.Add(crop.TypeId, crop);

        foreach (var cropName in mCropNames)
        {
            // Costs and food are filled only for crops not yet present. A second call rebuilds
            // Crops but keeps the values worked out the first time.
            if (!CropsCost.ContainsKey(cropName))
            {
                GameCurrency currency = new GameCurrency(Crops[cropName].BuyCost, false);
                foreach (var currencyName in Crops[cropName].BuyCost.Names)
                {
                    // Each currency amount is scaled by the crop's cost multiplier, or by 1 when
                    // there is none, then truncated to int. For example, 5 gold with multiplier
                    // 1.5 gives 7.5, stored as 7.
                    currency.Set(currencyName, (int)((mDictionaryCostMultipliers.ContainsKey(cropName)? mDictionaryCostMultipliers[cropName] : 1.0f) * currency.Get(currencyName)));
                }

                CropsCost.Add(cropName, currency);
            }

            if (!CropsFood.ContainsKey(cropName))
            {
                // Food is scaled the same way: food 4 with multiplier_food 0.3 gives 1.2, stored
                // as 1.
                CropsFood.Add(cropName, (int) ((mDictionaryFoodMultipliers.ContainsKey(cropName) ? mDictionaryFoodMultipliers[cropName] : 1.0f) *
                                               Crops[cropName].Food));
            }
        }
    }
}
