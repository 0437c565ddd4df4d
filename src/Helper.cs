/*
 * Collects static helpers for dialogs: dragon lists filtered by element bit flags, reward parsing
 * and display lookups, offer timing, JSON copying and garbage collection. ParseRewards copies the
 * resource and item JSON values and protects the copies through the factory. It sorts their
 * entries into a ReceivedRewardsData with three lists of RecievedReward, then releases the copies.
 * GetIconId and GetName then map each RecievedReward by its RewardType. JSON and JSValueUtil are
 * created lazily and kept in static fields for later calls.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Linq;

public class Helper
{
    /// <summary>
    /// Each key is one bit (1, 2, 4 up to 512), matching the masks tested against ElementTypes in
    /// the dragon filters below.
    /// </summary>
    public static Dictionary<int, string> ElementNames = new Dictionary<int, string>
    {
        { 1, "fire_element_name" },
        { 2, "nature_element_name" },
        { 4, "earth_element_name" },
        { 8, "water_element_name" },
        { 16, "air_element_name" },
        { 32, "magic_element_name" },
        { 64, "light_element_name" },
        { 128, "dark_element_name" },
        { 256, "time_element_name" },
        { 512, "space_element_name" }
    };
    
    private static IJSON mJSON;

    public static IJSON JSON {
        get {
            if (mJSON == null) {
                mJSON = new JSCoreFactory.JSON();
            }
            return mJSON;
        }
    }

    private static IJSValueUtil mJSValueUtil;

    /// <summary>
    /// The factory passed on the first call is the one kept; later calls return the cached instance
    /// and ignore their argument.
    /// </summary>
    public static IJSValueUtil JSValueUtil(IFactory factory) {
        if (mJSValueUtil == null) {
            mJSValueUtil = new JSValueUtil(factory);
        }
        return mJSValueUtil;
    }

    /// <summary>
    /// Builds a fresh DragonObjectModel from each fighting definition instead of using the player's
    /// own dragons.
    /// </summary>
    public static List<IDragonElementData> GetDragonDatasListFromDefinitions( int filter = 0)
    {
        List<IDragonElementData> result = new List<IDragonElementData>();
        List<DragonDefinition> defs = Locator.Def.Dragons;
        foreach (DragonDefinition def in defs)
        {
            if (def.CanFight)
            {
                // A filter of 0 means no filter; otherwise a dragon passes if any of its element
                // bits is in the mask. For example, filter 3 (fire and nature) keeps a dragon with
                // ElementTypes 2 and skips one with 8.
                if (filter != 0 && (def.ElementTypes & filter) == 0)
                    continue;

                DragonObjectModel dragonObjectModel = new DragonObjectModel(def, Locator.Def.CommonDef, Locator.ActionDispatcher.ContextEvents, null);
                DialogDragonSelectionMediator.DragonElement dragonElement = new DialogDragonSelectionMediator.DragonElement(dragonObjectModel, null, null, null);
                result.Add(dragonElement);
            }
        }
        return result;
    }

    public static List<IDragonElementData> GetFilteredDragonDatasList(int filterIndex = 0, bool isBattleDragons = false, IDragonSelectionFilter availabilityFilter = null)
    {
        // Chooses the battle set or the full owned set; unlike the definition list, no CanFight
        // check is applied, and availabilityFilter is handed to each element.
        DragonObjectModel[] dragons = isBattleDragons ? Locator.GlobalModel.GameObjectsProxy.BattleDragons : Locator.GlobalModel.GameObjectsProxy.Dragons;

        List<IDragonElementData> result = new List<IDragonElementData>();

        foreach (DragonObjectModel dragonObjectModel in dragons)
        {
            if (filterIndex != 0)
            {
                DragonDefinition dragonDef = dragonObjectModel.Definition;
                if ((dragonDef.ElementTypes & filterIndex) == 0)
                    continue;
            }

            DialogDragonSelectionMediator.DragonElement dragonElement = new DialogDragonSelectionMediator.DragonElement(dragonObjectModel, null, availabilityFilter, null);
            result.Add(dragonElement);
        }

        return result;
    }
    
    public static List<string> GetDragonsFilteredList(DragonObjectModel[] dragonsModel, int _filter = 0)
    {
        var _dragons = new List<string>();
        foreach (DragonObjectModel _model in dragonsModel)
        {
            if (_model.Definition.CanFight)
            {
                if (_filter != 0 && (_model.Definition.ElementTypes & _filter) == 0)
                    continue;

                // TypeIds are de-duplicated, so several owned dragons of one type yield one entry,
                // in first-seen order.
                if (_dragons.Contains(_model.Definition.TypeId))
                    continue;

                _dragons.Add(_model.Definition.TypeId);
            }
        }

        return _dragons;
    }
    
    /// <summary>
    /// Zero-pads to three digits: 7 gives 007, 42 gives 042, and 123 or larger is returned as is.
    /// </summary>
    public static string ConvertNumberToName(int index)
    {
        if (index < 10)
            return "00" + index.ToString();

        if (index > 9 && index < 100)
            return "0" + index.ToString();

        return index.ToString();
    }

    /// <summary>
    /// Copies by serialising to a string and parsing it back, yielding a separate value built from
    /// the text form.
    /// </summary>
    public static AJSValue Copy(AJSValue source) {
        return JSON.ToValue(JSON.ToString(source));
    }

    public static void Cleanup()
    {
        // Collects, waits for finalizers, then collects again so that objects freed by those
        // finalizers are reclaimed too.
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
    }

    public static void StartCoroutineOnNewObject(string objectName, IEnumerator coroutine)
    {
        // The new GameObject only hosts the coroutine; nothing here destroys it, so it stays in
        // the scene after the coroutine ends.
        GameObject go = new GameObject(objectName);
        MonoBehaviour mb = go.AddComponent<CoroutineRunner>();
        mb.StartCoroutine(coroutine);
    }

    private class CoroutineRunner : MonoBehaviour
    {
    }

    public static bool CheckPerksToShow(IDataCenter dataCenter, DragonObjectModel dragon, string perkType)
    {
        // The dragon's own perks are checked first; token bonuses are examined only if none lists
        // perkType.
        var allKnowPerkTypes = dragon.Perks.SelectMany(x => x.Types).Distinct();
        
        if (allKnowPerkTypes.Contains(perkType)) return true;

        // Without a data center, only the perk check counts.
        if (dataCenter == null) return false;

        var dragonsToken = dataCenter.Tokens.Tokens;
        var tokens = dataCenter.Definitions.Tokens;
        var tokenBonuses = dataCenter.Definitions.TokenBonuses;
        var maps = dataCenter.Definitions.TokensMap.Values;

        string dragonID = dragon.TypeId;
        // A dragon with no tokens entry cannot gain the perk type through tokens.
        if (!dragonsToken.ContainsKey(dragonID)) return false;
        var dragonTokens = dragonsToken[dragonID];
        foreach (string tokenId in dragonTokens)
        {
            // Follows each token id to its definition, each bonus id to a bonus, then to the first
            // map whose TokenBonusType equals the bonus type; a matching FilterType returns true
            // at once.
            TokenDefinition token = tokens[tokenId];
            foreach (string bonusId in token.bonusesID)
            {
                TokenBonusDefinition bonus = tokenBonuses[bonusId];
                TokenMapDefinition map = maps.FirstOrDefault(item => item.TokenBonusType == bonus.type);
                if (map != null) if (map.FilterType == perkType) return true;
            }
        }

        return false;
    }
    
    public static ReceivedRewardsData ParseRewards(IFactory factory, IDataCenter dataCenter, AJSValue resourcesJsValue, AJSValue itemsJsValue) {
        // Works on copies of both inputs, which are protected through the factory for the duration
        // and released on both return paths.
        AJSValue tempResourcesJsValue = Copy(resourcesJsValue);
        AJSValue tempItemsJsValue = Copy(itemsJsValue);
        factory.ProtectObject(tempResourcesJsValue);
        factory.ProtectObject(tempItemsJsValue);
        
        var _rewards = new ReceivedRewardsData();
        // Returns the empty result early when both values are missing, null or without properties.
        if ((tempItemsJsValue == null || tempItemsJsValue.IsNull || tempItemsJsValue.GetPropertyNames().Count == 0) &&
            ((tempResourcesJsValue == null || tempResourcesJsValue.IsNull || tempResourcesJsValue.GetPropertyNames().Count == 0)))
        {
            factory.ReleaseObject(tempResourcesJsValue);
            factory.ReleaseObject(tempItemsJsValue);
            return _rewards;
        }

        // Each known top-level key becomes one basic-resource entry read as an int. For example,
        // game_balance 500 and food 20 yield two entries, GAME_BALANCE 500 then FOOD 20, in the
        // order checked here.
        if (tempResourcesJsValue != null && !tempResourcesJsValue.IsNull)
        {
            if (tempResourcesJsValue.HasProperty("real_balance"))
                _rewards.BasicResources.Add(new RecievedReward(RewardType.REAL_BALANCE, 
                                                               tempResourcesJsValue.GetProperty("real_balance").AsInt,
                                                               null));
            
            if (tempResourcesJsValue.HasProperty("game_balance"))
                _rewards.BasicResources.Add(new RecievedReward(RewardType.GAME_BALANCE,
                                                               tempResourcesJsValue.GetProperty("game_balance").AsInt,
                                                               null));

            if (tempResourcesJsValue.HasProperty("food"))
                _rewards.BasicResources.Add(new RecievedReward(RewardType.FOOD,
                                                               tempResourcesJsValue.GetProperty("food").AsInt,
                                                               null));

            if (tempResourcesJsValue.HasProperty("energy"))
                _rewards.BasicResources.Add(new RecievedReward(RewardType.ENERGY,
                                                               tempResourcesJsValue.GetProperty("energy").AsInt,
                                                               null));

            if (tempResourcesJsValue.HasProperty("experience"))
                _rewards.BasicResources.Add(new RecievedReward(RewardType.EXPERIENCE,
                                                               tempResourcesJsValue.GetProperty("experience").AsInt,
                                                               null));

            if (tempResourcesJsValue.HasProperty("battle_points"))
                _rewards.BasicResources.Add(new RecievedReward(RewardType.BATTLE_POINTS, 
                                                               tempResourcesJsValue.GetProperty("battle_points").AsInt,
                                                               null));
            
            if (tempResourcesJsValue.HasProperty("resources"))
            {
                AJSValue resources = tempResourcesJsValue.GetProperty("resources");
                foreach (string resourceType in resources.GetPropertyNames())
                {
                    // Each key under resources is looked up in the resource definitions; essences
                    // and materials go to EssencesAndMaterials, and a definition of neither kind
                    // adds nothing.
                    ResourceDefinition def = dataCenter.Definitions.Resources.Resources[resourceType];
                    if (def is EssenceDefinition)
                    {
                        _rewards.EssencesAndMaterials.Add(new RecievedReward(RewardType.ESSENCE, 
                                                                             resources.GetProperty( resourceType ).AsInt, 
                                                                             def));
                    }

                    if (def is MaterialDefinition)
                    {
                        _rewards.EssencesAndMaterials.Add(new RecievedReward(RewardType.MATERIAL, 
                                                                             resources.GetProperty( resourceType ).AsInt, 
                                                                             def));
                    }
                }
            }
        }

        if (tempItemsJsValue != null && !tempItemsJsValue.IsNull)
        {
            foreach (string itemType in tempItemsJsValue.GetPropertyNames())
            {
                // Every item key becomes an ITEM entry with its count and definition, flagged when
                // the definition is a dragon listed among the random eggs.
                ObjectDefinition def = dataCenter.Definitions.GetDefinition< ObjectDefinition >( itemType );
                _rewards.Items.Add(new RecievedReward(RewardType.ITEM, 
                                                      tempItemsJsValue.GetProperty( itemType ).AsInt, 
                                                      def, 
                                                      IsRandomEgg(dataCenter, def)));
            }
        }

        factory.ReleaseObject(tempResourcesJsValue);
        factory.ReleaseObject(tempItemsJsValue);

        return _rewards;
    }

    private static bool IsRandomEgg(IDataCenter dataCenter, BaseDefinition def)
    {
        // True only for a dragon definition whose TypeId appears among the random egg definitions.
        if ((def is DragonDefinition)
            && dataCenter.Definitions.RandomEggs.eggs.Values.FirstOrDefault(egg => egg.TypeId == def.TypeId) != null)
        {
            return true;
        }

        return false;
    }

    public static string GetIconId(RecievedReward recievedReward)
    {
        // Basic resources use fixed icons; resources and items take the icon from their
        // definition, so Definition must be set and of the cast type.
        switch (recievedReward.RewardType)
        {
            case RewardType.EXPERIENCE:
                return "icon_reward_experience_128";
            case RewardType.GAME_BALANCE:
                return "icon_reward_gold_128";
            case RewardType.REAL_BALANCE:
                return "icon_reward_crystals_128";
            case RewardType.FOOD:
                return "icon_reward_food_128";
            case RewardType.ENERGY:
                return "icon_reward_energy_128";
            case RewardType.BATTLE_POINTS:
                return "icon_reward_battle_points_128";
            case RewardType.ESSENCE:
            case RewardType.MATERIAL:
                return ((ResourceDefinition)recievedReward.Definition).IconId;
            case RewardType.ITEM:
                // Dragons that are not random eggs use IconNameId; random eggs and other items use
                // ObjectDefinition.IconId.
                if (!recievedReward.IsRandomEgg && recievedReward.Definition is DragonDefinition)
                {
                    return ((DragonDefinition)recievedReward.Definition).IconNameId;
                }
                return ((ObjectDefinition)recievedReward.Definition).IconId;
            default:
                throw new ArgumentOutOfRangeException("recievedReward.RewardType :" + recievedReward.RewardType);
        }
    }

    public static string GetName(RecievedReward recievedReward)
    {
        switch (recievedReward.RewardType)
        {
            case RewardType.EXPERIENCE:
                return Locale.Get("experience");
            case RewardType.GAME_BALANCE:
                return Locale.Get("game_balance");
            case RewardType.REAL_BALANCE:
                return Locale.Get("real_balance");
            case RewardType.FOOD:
                return Locale.Get("food");
            case RewardType.ENERGY:
                return Locale.Get("energy");
            case RewardType.BATTLE_POINTS:
                return Locale.Get("dlf_dialog_tournament_battle_rewards");
            case RewardType.ESSENCE:
            case RewardType.MATERIAL:
                // Resource names are passed through Locale, while item names are returned as
                // stored in the definition.
                return Locale.Get(((ResourceDefinition)recievedReward.Definition).Name);
            case RewardType.ITEM:
                return ((ObjectDefinition) recievedReward.Definition).Name;
            default:
                throw new ArgumentOutOfRangeException("recievedReward.RewardType :" + recievedReward.RewardType);
        }
    }

    public static double GetTimeLeft(Offer offer)
    {
        // Time is in seconds, we neeed milliseconds.
        var endTimestamp = (offer.ParentStatus.Timestamp + offer.TimeLeft) * 1000;
        var currentTimestamp = TimeProvider.Instance.GetTime();
        // The result turns negative once the end has passed. For example, ParentStatus.Timestamp
        // 1000 and TimeLeft 60 give an end of 1,060,000, so a current time of 1,030,000 leaves
        // 30,000.
        var timeLeft = endTimestamp - currentTimestamp;
        return timeLeft;
    }

    public static bool IsAvailable(Offer offer)
    {
        // An accepted offer stays available even after its time runs out.
        return (GetTimeLeft(offer) > 0 || offer.Status == OfferStatus.Accepted);
    }
}

/// <summary>
/// Groups parsed rewards into three lists, each created empty in the constructor, with setters that
/// are private.
/// </summary>
public class ReceivedRewardsData
{
    public ReceivedRewardsData()
    {
        BasicResources         = new List<RecievedReward>();
        EssencesAndMaterials   = new List<RecievedReward>();
        Items                  = new List<RecievedReward>();
    }

    public List<RecievedReward> BasicResources { get; private set; } 
    public List<RecievedReward> EssencesAndMaterials { get; private set; } 
    public List<RecievedReward> Items { get; private set; } 

    public IEnumerable<RecievedReward> GetAllRewards()
    {
        // Yields basic resources, then essences and materials, then items; the sequence is lazy,
        // so it reflects the lists at enumeration time.
        return BasicResources.Concat(EssencesAndMaterials).Concat(Items);
    }
}

public partial class RecievedReward
{
    /// <summary>
    /// Stores the values as given; IsRandomEgg defaults to false, which ParseRewards relies on for
    /// resource entries.
    /// </summary>
    public RecievedReward(RewardType rewardType, int ammount, BaseDefinition definition, bool isRandomEgg = false)
    {
        Definition = definition;
        RewardType = rewardType;
        Ammount = ammount;
        IsRandomEgg = isRandomEgg;
    }

    public RewardType RewardType { get; private set; }
    public int Ammount { get; private set; }
    public BaseDefinition Definition { get; private set; }
    public bool IsRandomEgg { get; private set; }
}
