/*
 * Builds and indexes the game's static definitions from a script object whose top-level properties
 * each name one definition group. The constructor takes the definition generator from the service
 * container and at once runs CreateDefinitions. That method turns each group into typed definition
 * objects, stores most of them in one id-keyed dictionary, and fills typed properties for tables
 * and settings. After the main pass it links farms to crops, map items to their upgrade targets
 * and island items to their definitions, then builds indexes by map item type and by unlock level.
 * Typed lists are filtered lazily from the dictionary and cached, and the lookup and pricing
 * methods read these structures, with market sale events able to override buyability, price and
 * minimum level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Models;
using Garsatia.Core.Config;
using Assets.Scripts.GameData.Definitions;
using Assets.Scripts.GameData.Definitions.CommonDefinition;
using Assets.Scripts.GameData.Definitions.GuildHelp;
using GameData.Definitions;
using GameData.Definitions.Events;
using EventManager = GameData.Definitions.EventManager;

public partial class Definitions : GameScript
{
    /// <summary>
    /// Loading happens entirely inside construction, so a constructed instance is either fully
    /// populated or the constructor has thrown from one of the load's hard failures.
    /// </summary>
    public Definitions(AJSValue script, IServiceContainer container) 
        : base(script,container)
    {
        // The generator must be fetched before CreateDefinitions runs, because nearly every branch
        // of the load calls it; swapping these two lines would make the load call through a null
        // generator.
        _mDefGenerator = container.Use<IDefGenerator>();
        CreateDefinitions();
    }

    /// <summary>
    /// Creates an empty instance: nothing is loaded, so mDefs stays empty, lookups by id miss, the
    /// lazy lists come back empty and are cached that way, and properties such as Events,
    /// MapItemUpgrades and the tables stay null.
    /// </summary>
    public Definitions()
        : base(null,null)
    {
    }

    public FeedTableDefinition FeedTable { get; private set; }
    public CommonDataDefinition CommonDef { get; private set; }
    public LevelTableDefinition LevelTable { get; private set; }
    public LevelMapItemsCount LevelItemsCount { get; private set; }
    public NameTableDefinition NameTable { get; private set; }
    public AllowedBreedsDefinition AllowedBreed { get; private set; }
    public GlobalObstaclesDefinition GlobalObstacles { get; private set; }
    public MarketDefinition Market { get; private set; }
    /// <summary>
    /// Built from the store-prefixed child of the products group that CreateDefinitions picks by
    /// build type.
    /// </summary>
    public ProductsTableDefinition ProductsTable { get; private set; }
    public PricepointSettingsDefinition PricepointSettings { get; private set; }
    public CurrencyDefinition CurrencySettings { get; private set; }
    public PerksTableDefinition PerksTableDefinition { get; private set; }
    public GiftsDefinition GiftsDefinition { get; private set; }
    /// <summary>
    /// Both help request properties come from the guild_help_request child of the guilds group and
    /// stay null when no child name carries the matching prefix.
    /// </summary>
    public HelpRequestDefinition HelpRequestDefinition { get; private set; }
    public HelpRequestItemDefinition HelpRequestItemDefinition { get; private set; }
    public NewsDefinition News { get; private set; }
    public ResourcesDefinition Resources { get; private set; }
    public SimpleResourcesDefinition SimpleResources { get; private set; }
    public ElementsTableDefinition ElementsTable { get; private set; }
    public ExchangeRateDefinition ExchangeRateTable { get; private set; }
    /// <summary>
    /// PackSale, Claw, MarketSale and StarterPack are filled from children of the events group;
    /// GetMapItemBuyCost reads MarketSale directly.
    /// </summary>
    public PackSaleDefinition PackSale { get; private set; }
    public ClawDefinition Claw { get; private set; }
    public MarketSaleDefinition MarketSale { get; private set; }
    /// <summary>
    /// These two tables, like the other DLF properties below, are filled only from the dlf group
    /// and stay null when their child is absent.
    /// </summary>
    public DLFSkillsUpgradeCostDefinition SkillsUpgradesDefinition { get; private set; }
    public DLFSlotsAvailabilityDefinition DragonSlotsAvailabilityDefinition { get; private set; }
    public GuildDefinition Guild { get; private set; }
    public GuildOptionsDefinition GuildOptions { get; private set; }
    public GuildMessagesDefinition GuildMessages { get; private set; }
    public GuildSearchOptionsDefinition GuildSearchOptions { get; private set; }
    public GuildEmblemTexturesDefinition GuildEmblemTextures { get; private set; }
    public GameData.Definitions.LibraryUpgradesDefinition.LibraryUpgradesDefinition LibraryUpgrades { get; private set; }
    public StarterPackDefinition StarterPack { get; private set; }
    /// <summary>
    /// DragonGroups, TokenBonuses, TokensMap and TokenConditions are created only when the matching
    /// child of dragon_tokens is present and stay null otherwise; a repeated key inside a child
    /// throws, since entries are added with Add.
    /// </summary>
    public Dictionary<string, DragonGroupDefinition> DragonGroups { get; private set; }
    public Dictionary<string, TokenBonusDefinition> TokenBonuses { get; private set; }
    public Dictionary<string, TokenMapDefinition> TokensMap { get; private set; }
    public Dictionary<string, TokenConditionDefinition> TokenConditions { get; private set; }
    /// <summary>
    /// Set only from random_dragons_eggs; IsRandomEgg reads it whenever it is asked about a dragon
    /// definition.
    /// </summary>
    public RandomEggsDefinition RandomEggs { get; private set; }
    /// <summary>
    /// When dragon_tokens supplied a tokens child, the setter fills this during load and the getter
    /// returns that dictionary. Otherwise the first get scans mDefs for TokenDefinition entries,
    /// keys them by TypeId and caches the result; in that path two tokens with the same TypeId make
    /// Add throw.
    /// </summary>
    public Dictionary<string, TokenDefinition> Tokens
    {
        get
        {
            if (mTokens != null) return mTokens;
            mTokens = new Dictionary<string, TokenDefinition>();
            foreach(var x in mDefs.Values)
            {
                if (x is TokenDefinition) mTokens.Add(x.TypeId, x as TokenDefinition);
            }
            return mTokens;
        }
        set { mTokens = value; }
    }

    /// <summary>
    /// Returns a fresh array on every call, so callers may keep or change it without touching
    /// mDefs, but each access copies every value; order follows dictionary enumeration.
    /// </summary>
    public BaseDefinition[] Defs
    {
        get { return mDefs.Values.ToArray(); }
    }

    /// <summary>
    /// Maps each map item that belongs to an upgrade chain to the whole ordered chain, base item
    /// first; all ids of one chain share the same list instance. Assigned only while loading
    /// map_items, and items that neither upgrade nor are upgraded have no entry.
    /// </summary>
    public Dictionary<string, List<string>> MapItemUpgrades { get; private set; } 

    public ArmorTableDefinition Armors { get; private set; }
    public AmuletTableDefinition Amulets { get; private set; }
    /// <summary>
    /// Keyed by parsed event type; stays null unless the events group has an events child, and
    /// GetActiveEvents and GetEvents read it without a null check.
    /// </summary>
    public Dictionary<EventManager.EventTypes, EventDefinition> Events { get; private set; }

    /// <summary>
    /// Like the other typed lists below, this is built on the first get by filtering mDefs by type
    /// and then cached, so later changes to mDefs are not reflected; the order follows mDefs
    /// enumeration.
    /// </summary>
    public List<CropDefinition> Crops
    {
        get
        {
            if (mCrops != null) return mCrops;

            mCrops = new List<CropDefinition>();
            foreach (BaseDefinition def in mDefs.Values)
            {
                if (def is CropDefinition) mCrops.Add(def as CropDefinition);
            }

            return mCrops;
        }
    }

    /// <summary>
    /// Holds the map items classified by the dragon_capacity test in map_items.
    /// </summary>
    public List<HabitatDefinition> Habitats
    {
        get
        {
            if (mHabitats != null) return mHabitats;

            mHabitats = new List<HabitatDefinition>();
            foreach (BaseDefinition def in mDefs.Values)
            {
                if(def is HabitatDefinition) mHabitats.Add(def as HabitatDefinition);
            }

            return mHabitats;
        }
    }

    /// <summary>
    /// GetDragonDefinition scans this cached list linearly.
    /// </summary>
    public List<DragonDefinition> Dragons
    {
        get
        {
            if (mDragons != null) return mDragons;

            mDragons = new List<DragonDefinition>();
            foreach (BaseDefinition def in mDefs.Values)
            {
                if(def is DragonDefinition) mDragons.Add(def as DragonDefinition);
            }

            return mDragons;
        }
    }

    /// <summary>
    /// Holds only quest entries that had a view property, since the load never puts the others in
    /// mDefs.
    /// </summary>
    public List<QuestDefinition> Quests
    {
        get
        {
            if (mQuests != null) return mQuests;

            mQuests = new List<QuestDefinition>();
            foreach (BaseDefinition def in mDefs.Values)
            {
                if(def is QuestDefinition) mQuests.Add(def as QuestDefinition);
            }

            return mQuests;
        }
    }

    /// <summary>
    /// After loading, each island item with an ItemType already has its Definition resolved by the
    /// link pass.
    /// </summary>
    public List<IslandDefinition> Islands
    {
        get
        {
            if (mIslands != null) return mIslands;

            mIslands = new List<IslandDefinition>();
            foreach (BaseDefinition def in mDefs.Values)
            {
                if(def is IslandDefinition) mIslands.Add(def as IslandDefinition);
            }

            return mIslands;
        }
    }


    /// <summary>
    /// Each farm here already has its crops attached by the post-load pass in CreateDefinitions.
    /// </summary>
    public List<FarmDefinition> Farms
    {
        get
        {
            if (mFarms != null) return mFarms;

            mFarms = new List<FarmDefinition>();
            foreach (BaseDefinition def in mDefs.Values)
            {
                if (def is FarmDefinition) mFarms.Add(def as FarmDefinition);
            }

            return mFarms;
        }
    }

    /// <summary>
    /// Holds the map items classified by the base_coords test in map_items.
    /// </summary>
    public List<DragonQuestObstacleDefinition> DragonQuests
    {
        get
        {
            if (mDragonQuests != null) return mDragonQuests;

            mDragonQuests = new List<DragonQuestObstacleDefinition>();
            foreach (BaseDefinition def in mDefs.Values)
            {
                if (def is DragonQuestObstacleDefinition) mDragonQuests.Add(def as DragonQuestObstacleDefinition);
            }

            return mDragonQuests;
        }
    }

    /// <summary>
    /// Returns the stored dictionary itself; null until the archipelagos group has loaded.
    /// </summary>
    public Dictionary<string, ArchipelagoDefinition> Archipelagos { get { return mArchipelagos; } }

    /// <summary>
    /// Groups mDefs keys by each map object's MapItemType; rebuilt at the end of CreateDefinitions.
    /// </summary>
    public Dictionary<string, List<string>> MapItemTypes { get { return mMapItemsTypes; } }

    #region Dragons RcX
    //Dlf skills
    public DLFCommonDefinition DLFCommonDefinition { get; private set; }
    public DLFSkillsDefinition DLFSkillsDefinition { get; private set; }
    /// <summary>
    /// One merge cost per rarity, parsed from dlf.armor_merge; null when that child is absent.
    /// </summary>
    public Dictionary<Rarity, GameCurrency> DLFArmorMergeCosts { get; private set; }
    //dragon buffs def
    public DLFDragonBuffsDefinition DLFDragonBuffsDefinition { get; private set; }
    public DLFSuperSkillsDefinition DLFSuperSkillsDefinition { get; private set; }

    /// <summary>
    /// These three tables are static, so every Definitions instance shares them, and the most
    /// recently loaded dlf group replaces them for all instances.
    /// </summary>
    public static DLFRareBasePowerTableDefinitions RareBasePowerTableDefinition { get; private set; }

    public static DLFDragonRanksTableDefinitions DragonRangsTableDefinition { get; private set; }

    public static DLFDragonHPModifiersTableDefinitions DragonHPModifiersTableDefinition { get; private set; }

    public DLFElementsInteractionTableDefinitions ElementsInteractionTableDefinition { get; private set; }

    #endregion


    /// <summary>
    /// Linear search over mDefs comparing each value with the given object; returns the key it was
    /// registered under. First throws InvalidOperationException when nothing matches, so the
    /// definition must already be in mDefs.
    /// </summary>
    public string GetDefKeyByDefinition(BaseDefinition def)
    {
        var tuple = mDefs.First( x => x.Value == def );
        return tuple.Key;
    }

    /// <summary>
    /// Walks each top-level property of the script object once and dispatches on its name. Most
    /// names go through one else-if chain, while unity_ads, dlf, dragon_tokens and
    /// random_dragons_eggs are tested by separate ifs. Map items, quests, ads, resources, armors
    /// and amulets land in mDefs; tables and settings land in properties. The link and index passes
    /// run only after every group is read, so references may point to groups that appear later in
    /// the script.
    /// </summary>
    private void CreateDefinitions()
    {
        mDefs = new Dictionary<string, BaseDefinition>();

        var allDefNames = _scriptObject.GetPropertyNames();

        foreach(var def in allDefNames)
        {
            var defVal = _scriptObject.GetProperty(def);
            // A null group is logged and skipped instead of aborting the whole load.
            if (defVal == null)
            {
                DebugLogs.D.LogError("Common", string.Format("Can't create definition for '{0}' object",def));
                continue;
            }

            // Skip definitions meant for a newer build version.
            var accessVer = BaseDefinition.ParseAccessibleVersion(defVal);
            // A skipped group leaves all its properties and mDefs entries unset, so readers of
            // that data must tolerate null properties and missing ids.
            var buildVer = _container.Use<IConfig>().BuildVersion;
            if (!buildVer.IsVerionHigher(accessVer))
            {
                DebugLogs.D.Log("Common", string.Format("Definition {0} has higher version acceess ({1}) than app ({2})", def, accessVer, buildVer));
                continue;
            }

            // unity_ads sits outside the else-if chain below, so after it the chain is still
            // tested, but no other name matches. Each ad id becomes a definition in mDefs, and Add
            // throws ArgumentException if that id is already present.
            if (def == "unity_ads")
            {
                var props = defVal.GetPropertyNames();
                foreach (var assetId in props)
                {
                    var assetVal = defVal[assetId];
                    var assetDef = _mDefGenerator.GenerateDefinition<UnityAdDefinition>(assetId, assetVal);
                    mDefs.Add(assetId, assetDef);
                }
            }

            // Classification is first-match in this order, so the order decides the type. Id
            // prefixes evolution_temple and dragon_storage win over any property; dragon_capacity
            // beats an amplifier name; crops is tested before food; width is the last resort. For
            // example, an entry with both crops and food becomes a FarmDefinition. An item
            // matching nothing throws and stops the whole load.
            if(def == "map_items")
            {
                var props = defVal.GetPropertyNames();
                // Maps an upgrade target id back to the item that upgrades into it; when two items
                // name the same target, the later one overwrites the earlier.
                Dictionary<string, string> upgradeIds = new Dictionary<string, string>();
                foreach (var itemType in props)
                {

                    var itemTypeVal = defVal[itemType];

                    // Every branch uses Add, so an item id already present in mDefs throws
                    // ArgumentException.
                    if (itemType.StartsWith("evolution_temple"))
                    {
                        var booster = _mDefGenerator.GenerateDefinition<EvolutionTempleDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, booster);
                    }
                    else if (itemType.StartsWith("dragon_storage"))
                    {
                        var habitatStorage = _mDefGenerator.GenerateDefinition<StorageDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, habitatStorage);
                    }
                    else if (itemTypeVal.HasProperty("dragon_capacity"))
                    {
                        var habitat = _mDefGenerator.GenerateDefinition<HabitatDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, habitat);
                    }
                        
                    else if (itemType.Contains("amplifier"))
                    {
                        var booster = _mDefGenerator.GenerateDefinition<AmplifierDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, booster);
                    }
                    else if(itemTypeVal.HasProperty("breed_time_multiplier"))
                    {
                        var breedingPlace = _mDefGenerator.GenerateDefinition<BreedingPlaceDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, breedingPlace);
                    }
                    else if(itemTypeVal.HasProperty("element_types"))
                    {
                        var dragon = _mDefGenerator.GenerateDefinition<DragonDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, dragon);
                    }
                        
                    else if(itemTypeVal.HasProperty("crops"))
                    {
                        var farm = _mDefGenerator.GenerateDefinition<FarmDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, farm);
                    }
                        
                    else if(itemTypeVal.HasProperty("food"))
                    {
                        var crop = _mDefGenerator.GenerateDefinition<CropDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, crop);
                    }
                    else if (itemTypeVal.HasProperty("egg_capacity"))
                    {
                        var nursery = _mDefGenerator.GenerateDefinition<NurseryDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, nursery);
                    }
                    else if (itemTypeVal.HasProperty("clean_cost"))
                    {
                        var obstacle = _mDefGenerator.GenerateDefinition<ObstacleDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, obstacle);
                    }
                    else if (itemTypeVal.HasProperty("base_coords"))
                    {
                        var dragonQuest = _mDefGenerator.GenerateDefinition<DragonQuestObstacleDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, dragonQuest);
                    }
                    else if (itemTypeVal.HasProperty("clean_dragons"))
                    {
                        var dragonClean = _mDefGenerator.GenerateDefinition<DragonObstacleDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, dragonClean);
                    }
                    else if(itemTypeVal.HasProperty("squares"))
                    {
                        var island = _mDefGenerator.GenerateDefinition<IslandDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, island);
                    }
                    else if (itemType.StartsWith("magic_lab"))
                    {
                        var magicLab = _mDefGenerator.GenerateDefinition<MagicLabDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType,magicLab);
                    }
                    else if (itemType.StartsWith("guild_house"))
                    {
                        var guildHouse = _mDefGenerator.GenerateDefinition<GuildHouseDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, guildHouse);
                    }
                    else if (itemType.StartsWith("library"))
                    {
                        var libraryHouse = _mDefGenerator.GenerateDefinition<LibraryDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, libraryHouse);
                    }
                    else if(itemType.StartsWith("dlf_training_center"))
                    {
                        var dlfTrainingCenter = _mDefGenerator.GenerateDefinition<DLFTrainingCenterDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, dlfTrainingCenter);
                    }
                    else if (itemTypeVal.HasProperty("map_item_type") && itemTypeVal["map_item_type"].AsString == "forge")
                    {
                        var forge = _mDefGenerator.GenerateDefinition<ForgeDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, forge);
                    }
                    else if (itemTypeVal.HasProperty("map_item_type") && itemTypeVal["map_item_type"].AsString == "smeltery")
                    {
                        var forge = _mDefGenerator.GenerateDefinition<SmelteryDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, forge);
                    }
                    else if (itemTypeVal.HasProperty("width"))
                    {
                        var mapObjectDef = _mDefGenerator.GenerateDefinition<MapObjectDefinition>(itemType, itemTypeVal);
                        mDefs.Add(itemType, mapObjectDef);
                    }
                    else
                    {
                        throw new Exception("Unrecognized map item def: " + itemType);
                    }

                    // Every branch above either added itemType or threw, so this lookup always
                    // finds an entry; the as cast yields null for definitions that are not map
                    // objects.
                    var itemDef = mDefs[itemType] as MapObjectDefinition;
                    if (itemDef != null && itemDef.UpgradeTypeId != null)
                        upgradeIds[itemDef.UpgradeTypeId] = itemType;
                }

                // A chain's base is an item that upgrades into something but is not itself an
                // upgrade target: its id is among the values but not the keys. Example: a upgrades
                // to b and b to c gives {b: a, c: b}; the values are a and b, and only a is not a
                // key, so a is the base. Items in a cycle have no base and get no chain.
                var baseItemDefs = new List<string>();
                foreach (string itemId in upgradeIds.Values)
                    if (!upgradeIds.ContainsKey(itemId))
                        baseItemDefs.Add(itemId);

                // Created only here, so it stays null when map_items is missing or skipped.
                MapItemUpgrades = new Dictionary<string, List<string>>();
                foreach(var baseItemDef in baseItemDefs)
                {
                    var itemDef = (MapObjectDefinition)mDefs[baseItemDef];

                    // Walking from the base appends each id to one shared list and points every
                    // visited id at it, so for a, b, c every entry ends as [a, b, c]. An
                    // UpgradeTypeId absent from mDefs throws KeyNotFoundException, and one naming
                    // a non-map object throws InvalidCastException.
                    var l = new List<string>();
                    while (itemDef != null)
                    {
                        l.Add(itemDef.TypeId);

                        MapItemUpgrades[itemDef.TypeId] = l;

                        var next = (itemDef.UpgradeTypeId==null)?null:(MapObjectDefinition)mDefs[itemDef.UpgradeTypeId];

                        itemDef = next;
                    }
                }
            }

            else if (def == "quests")
            {
                var props = defVal.GetPropertyNames();
                foreach (var questName in props)
                {
                    var defJS = defVal[questName];
                    // Quest entries without a view property are skipped and never reach mDefs or
                    // Quests.
                    if (!defJS.HasProperty("view"))continue;
                    mDefs.Add(questName,_mDefGenerator.GenerateDefinition<QuestDefinition>(questName,defJS));
                }

            }
            else if (def == "common_data")
                this.CommonDef = _mDefGenerator.GenerateDefinition<CommonDataDefinition>(def, defVal);
            else if (def == "perks_table")
                this.PerksTableDefinition = _mDefGenerator.GenerateDefinition<PerksTableDefinition>(def, defVal);
            else if (def == "levels")
                this.LevelTable = new LevelTableDefinition(null, defVal, _mDefGenerator);
            else if (def == "level_map_items_count")
                this.LevelItemsCount = new LevelMapItemsCount(null, defVal, _mDefGenerator);
            else if (def == "gifts")
                this.GiftsDefinition = new GiftsDefinition(null, defVal, _mDefGenerator,_container);
            else if (def == "feed_table")
                this.FeedTable = new FeedTableDefinition(null, defVal, _mDefGenerator);
            else if (def == "names")
                this.NameTable = new NameTableDefinition(null, defVal, _mDefGenerator);
            else if (def == "allowed_breeds")
                this.AllowedBreed = new AllowedBreedsDefinition(null, defVal, _mDefGenerator);
            else if (def == "global_obstacles")
                this.GlobalObstacles = new GlobalObstaclesDefinition(null, defVal, _mDefGenerator);
            else if (def == "market")
                this.Market = new MarketDefinition(def, defVal, _mDefGenerator);
            else if (def == "products")
            {
                // Product definitions are nested under a store prefix chosen by build type. A
                // build type missing from mProductBuildPrefix, or script data without that prefix,
                // throws and aborts the load.
                var prefix = mProductBuildPrefix.ContainsKey(_container.Use<IConfig>().BuildTypeId) ? mProductBuildPrefix[_container.Use<IConfig>().BuildTypeId] : null;
                if (prefix == null) throw new Exception("No valid product prefix for build type");
                if (!defVal.HasProperty(prefix)) throw new Exception("No valid product defs in JS");
                ProductsTable = _mDefGenerator.GenerateDefinition<ProductsTableDefinition>(def, defVal[prefix]);
            }
            else if (def == "news_block")
                News = _mDefGenerator.GenerateDefinition<NewsDefinition>(def, defVal);
            else if (def == "resources")
            {
                // Resources are also registered in mDefs through the indexer, so an existing id is
                // replaced instead of throwing as Add would; simple resources, armors and amulets
                // below do the same.
                Resources = _mDefGenerator.GenerateDefinition<ResourcesDefinition>(def, defVal);
                foreach (var s in Resources.Resources)
                {
                    mDefs[s.Key] = s.Value;
                }
            }
            else if (def == "simpleResources")
            {
                SimpleResources = _mDefGenerator.GenerateDefinition<SimpleResourcesDefinition>(def, defVal);
                foreach (var s in SimpleResources.Resources)
                {
                    mDefs[s.Key] = s.Value;
                }
            }
            else if (def == "armor")
            {
                Armors = _mDefGenerator.GenerateDefinition<ArmorTableDefinition>(def, defVal);
                foreach (var armorId in Armors.ArmorIds)
                {
                    mDefs[armorId] = Armors.GetArmor(armorId);
                }
            }
            else if (def == "amulets")
            {
                Amulets = _mDefGenerator.GenerateDefinition<AmuletTableDefinition>(def, defVal);
                foreach (var amuletId in Amulets.AmuletIds)
                {
                    mDefs[amuletId] = Amulets.GetAmulet(amuletId);
                }
            }
            else if (def == "guilds")
            {
                // Each guild sub-definition is generated from a named child of the guilds group,
                // but all of them receive guilds as their id.
                Guild = _mDefGenerator.GenerateDefinition<GuildDefinition>(def, defVal);
                GuildOptions = _mDefGenerator.GenerateDefinition<GuildOptionsDefinition>(def,defVal.GetProperty("guild_options"));
                GuildSearchOptions = _mDefGenerator.GenerateDefinition<GuildSearchOptionsDefinition>(def, defVal.GetProperty("guild_search_options"));

                GuildMessages = _mDefGenerator.GenerateDefinition<GuildMessagesDefinition>(def, defVal.GetProperty("guild_messages"));
                      
                GuildEmblemTextures = _mDefGenerator.GenerateDefinition<GuildEmblemTexturesDefinition>(def, defVal.GetProperty("guild_emblem_textures"));

                // Help request children are matched by name prefix. If several names share a
                // prefix, the last one read wins, and names with neither prefix are ignored.
                var allHelpRequestDefNames = defVal.GetProperty("guild_help_request");
                var helpDefNames = allHelpRequestDefNames.GetPropertyNames();
                foreach (var helpRequestItemDef in helpDefNames)
                {
                    var defJS = allHelpRequestDefNames[helpRequestItemDef];
                    if (helpRequestItemDef.StartsWith("help_request"))
                    {
                        HelpRequestDefinition = _mDefGenerator.GenerateDefinition<HelpRequestDefinition>(helpRequestItemDef, defJS);
                    }
                    else if (helpRequestItemDef.StartsWith("request_items"))
                    {
                        HelpRequestItemDefinition = _mDefGenerator.GenerateDefinition<HelpRequestItemDefinition>(helpRequestItemDef, defJS);
                    }
                }
            }

            else if (def == "library_upgrades")
            {
                LibraryUpgrades = _mDefGenerator.GenerateDefinition<GameData.Definitions.LibraryUpgradesDefinition.LibraryUpgradesDefinition>(def, defVal);
            }
            else if (def == "events")
            {
                // Children are matched by comparing their names with EventTypes member names; each
                // sale or pack definition is generated with events as its id, and unmatched names
                // are ignored.
                var eventProps = defVal.GetPropertyNames();
                foreach (var evDef in eventProps)
                {
                    if (evDef == EventManager.EventTypes.starter_pack.ToString())
                    {
                        StarterPack = _mDefGenerator.GenerateDefinition<StarterPackDefinition>(def, defVal[evDef]);
                    }
                    else if (evDef == EventManager.EventTypes.market.ToString())
                    {
                        MarketSale = _mDefGenerator.GenerateDefinition<MarketSaleDefinition>(def, defVal[evDef]);
                    }
                    else if (evDef == EventManager.EventTypes.pack.ToString())
                    {
                        PackSale = _mDefGenerator.GenerateDefinition<PackSaleDefinition>(def, defVal[evDef]);
                    }
                    else if (evDef == EventManager.EventTypes.claw.ToString())
                    {
                        Claw = _mDefGenerator.GenerateDefinition<ClawDefinition>(def, defVal[evDef]);
                    }
                    else if (evDef == "events")
                    {
                        // Rebuilt from the events child, skipping $metaType. Every other name must
                        // match an EventTypes member exactly, because Enum.Parse throws
                        // ArgumentException otherwise, and a repeated type overwrites the earlier
                        // entry.
                        Events = new Dictionary<EventManager.EventTypes, EventDefinition>();
                        var etProps = defVal[evDef].GetPropertyNames();
                        foreach (var et in etProps)
                        {
                            if (et == "$metaType")
                                continue;
                            var ed = _mDefGenerator.GenerateDefinition<EventDefinition>(et, defVal[evDef][et]);
                            Events[(EventManager.EventTypes)Enum.Parse(typeof(EventManager.EventTypes), et)] = ed;
                        }
                    }
                }
            }
            else if (def == "elements_table")
            {
                ElementsTable = _mDefGenerator.GenerateDefinition<ElementsTableDefinition>(def, defVal);
            }
            else if (def == "exchange_rate_table")
            {
                ExchangeRateTable = _mDefGenerator.GenerateDefinition<ExchangeRateDefinition>(def, defVal);
            }
            else if (def == "sharing_settings")
            {
                // The sharing dictionaries are created only here, so GetStreamDefinition and
                // GetActivityStory need this group loaded. Stream posts get an empty id and are
                // keyed by property name, which the getters look up in lower case.
                mSharingPosts = new Dictionary<string, StreamPost>();
                mActivityStories = new Dictionary<string, ActivityStory>();
                var jsData = defVal["sharing_settings_data"];
                var propertys = jsData.GetPropertyNames();
                foreach(var p in propertys)
                {
                    mSharingPosts[p] = _mDefGenerator.GenerateDefinition<StreamPost>(string.Empty, jsData[p]);
                }

                var activitiesData = defVal["activity_story"];
                var activities = activitiesData.GetPropertyNames();
                foreach (var a in activities)
                {
                    var defJS = activitiesData[a];
                    mActivityStories[a] = _mDefGenerator.GenerateDefinition<ActivityStory>(a,defJS);
                }
            }
            else if (def == "pricepoint_settings")
            {
                PricepointSettings = _mDefGenerator.GenerateDefinition<PricepointSettingsDefinition>(def, defVal);
            }
            else if (def == "currency")
            {
                CurrencySettings = _mDefGenerator.GenerateDefinition<CurrencyDefinition>(def, defVal);
            }
            else if (def == "archipelagos")
            {
                // Archipelago names must be unique, since Add throws on a repeat.
                var allNames = defVal.GetPropertyNames();
                mArchipelagos = new Dictionary<string, ArchipelagoDefinition>();
                foreach (var archName in allNames)
                {
                    mArchipelagos.Add(archName, _mDefGenerator.GenerateDefinition<ArchipelagoDefinition>(archName, defVal[archName]));
                }
            }


            // dlf is tested by its own if, outside the chain, and children with other names are
            // ignored.
            if (def == "dlf")
            {
                var dlfValues = defVal.GetPropertyNames();
                foreach(var dlfValueName in dlfValues)
                {
                    var value = defVal[dlfValueName];
                    if (dlfValueName == "skills")
                    {
                        DLFSkillsDefinition = new DLFSkillsDefinition(null, value, _mDefGenerator);
                    }
                    else if(dlfValueName == "super_skills")
                    {
                        DLFSuperSkillsDefinition = new DLFSuperSkillsDefinition(null, value, _mDefGenerator);
                    }
                    else if (dlfValueName == "dlf_common")
                    {
                        DLFCommonDefinition = new DLFCommonDefinition(null, value, _mDefGenerator);
                    }
                    else if (dlfValueName == "rare_power_defs")
                    {
                        // These three assignments set static properties, replacing the tables seen
                        // by every instance.
                        RareBasePowerTableDefinition = new DLFRareBasePowerTableDefinitions(null, value, _mDefGenerator);
                    }
                    else if(dlfValueName == "rangs")
                    {
                        DragonRangsTableDefinition = new DLFDragonRanksTableDefinitions(null, value, _mDefGenerator);
                    }
                    else if(dlfValueName == "dragon_hp_modifiers_defs")
                    {
                        DragonHPModifiersTableDefinition = new DLFDragonHPModifiersTableDefinitions(null, value, _mDefGenerator);
                    }
                    else if (dlfValueName == "skills_upgrage_cost_table")
                    {
                        SkillsUpgradesDefinition = new DLFSkillsUpgradeCostDefinition(null, value, _mDefGenerator);
                    }
                    else if (dlfValueName == "slots_number_requirement")
                    {
                        DragonSlotsAvailabilityDefinition = new DLFSlotsAvailabilityDefinition(null, value, _mDefGenerator);
                    }
                    else if(dlfValueName == "dragon_buffs")
                    {
                        DLFDragonBuffsDefinition = new DLFDragonBuffsDefinition(null, value, _mDefGenerator);
                    }
                    else if (dlfValueName == "armor_merge")
                    {
                        // Each child name is converted with RarityTools.FromString and its cost
                        // node wrapped in a GameCurrency; two names mapping to the same rarity
                        // leave the later cost.
                        DLFArmorMergeCosts = new Dictionary<Rarity, GameCurrency>();
                        foreach(var rareName in value.GetPropertyNames())
                        {
                            DLFArmorMergeCosts[RarityTools.FromString(rareName)] = new GameCurrency(value[rareName]["cost"], true);
                        }
                    }
                }
            }

            // Each child of dragon_tokens is tested by a separate if, and only the five known
            // names are read.
            if (def == "dragon_tokens")
            {
                var allTokenDefs = defVal.GetPropertyNames();

                foreach (var tokenDefName in allTokenDefs)
                {
                    if (tokenDefName == "dragon_group")
                    {
                        DragonGroups = new Dictionary<string, DragonGroupDefinition>();

                        var defJS = defVal[tokenDefName];
                        var allGroupElementsKeys = defJS.GetPropertyNames();
                        foreach (var key in allGroupElementsKeys)
                        {
                            var dragonGroupDef = new DragonGroupDefinition(defJS[key]);
                            DragonGroups.Add(key, dragonGroupDef);
                        }
                    }
                    if (tokenDefName == "tokens_map")
                    {
                        TokensMap = new Dictionary<string, TokenMapDefinition>();

                        var defJS = defVal[tokenDefName];
                        var allTokenGroupElementsKeys = defJS.GetPropertyNames();
                        foreach (var tokenKey in allTokenGroupElementsKeys)
                        {
                            var tokenDef = new TokenMapDefinition(tokenKey, defJS[tokenKey]);
                            TokensMap.Add(tokenKey, tokenDef);
                        }
                    }
                    if (tokenDefName == "token_bonuses")
                    {
                        TokenBonuses = new Dictionary<string, TokenBonusDefinition>();

                        var defJS = defVal[tokenDefName];
                        var allTokenBonusKeys = defJS.GetPropertyNames();
                        foreach (var key in allTokenBonusKeys)
                        {
                            var tokenBonusDef = new TokenBonusDefinition(defJS[key]);
                            TokenBonuses.Add(key, tokenBonusDef);
                        }
                    }
                    if (tokenDefName == "token_conditions")
                    {
                        TokenConditions = new Dictionary<string, TokenConditionDefinition>();

                        var defJS = defVal[tokenDefName];
                        var allTokenConditionKeys = defJS.GetPropertyNames();
                        foreach (var key in allTokenConditionKeys)
                        {
                            var tokenConditionDef = new TokenConditionDefinition(defJS[key]);
                            TokenConditions.Add(key, tokenConditionDef);
                        }
                    }
                    // Assigning Tokens through the setter bypasses the getter's lazy scan of
                    // mDefs. The inner loop acts only on a child literally named tokens and then
                    // rereads defVal["tokens"]["tokens"], so entries come from
                    // dragon_tokens.tokens.tokens, keyed by their own property names; they are
                    // never added to mDefs.
                    if (tokenDefName == "tokens")
                    {
                        Tokens = new Dictionary<string, TokenDefinition>();
                        var defJS = defVal[tokenDefName];
                        var allTokenValuesKeys = defJS.GetPropertyNames();
                        foreach (var key in allTokenValuesKeys)
                        {
                            if (key == "tokens")
                            {
                                var tokensByElementJS = defVal[key];
                                var tokensByElementKeys = tokensByElementJS["tokens"].GetPropertyNames();
                                foreach (var tokenKey in tokensByElementKeys)
                                {
                                    var tokenDef = new TokenDefinition(tokensByElementJS["tokens"][tokenKey]);
                                    Tokens.Add(tokenKey, tokenDef);
                                }
                            }
                        }
                    }
                }
            }

            // Constructed directly from the group rather than through the generator.
            if (def == "random_dragons_eggs")
                RandomEggs = new RandomEggsDefinition(defVal);
        }

        // Setup the farm crops
        foreach (BaseDefinition def in mDefs.Values)
        {
            // Crop ids absent from mDefs, or present but not crops, are silently dropped, so a
            // farm can end with fewer crops than it lists, or none. Because this runs after every
            // group is read, crops from any group are found.
            FarmDefinition farmDef = def as FarmDefinition;
            if (farmDef != null)
            {
                List<CropDefinition> cropDefs = new List<CropDefinition>();
                foreach (string cropId in farmDef.CropIds)
                {
                    if (!mDefs.ContainsKey(cropId))
                    {
                        continue;
                    }

                    var cropDef = mDefs[cropId] as CropDefinition;
                    if (cropDef != null)
                    {
                        cropDefs.Add(cropDef);
                    }
                }

                farmDef.SetCrops(cropDefs);
            }
        }

        // UpgradeTypeDef is resolved with the throwing GetDefinition<T>, so a missing or
        // non-map-object upgrade target aborts construction; island items without an ItemType keep
        // their Definition unset.
        foreach(var def in mDefs.Values){
            if(def is MapObjectDefinition){
                var mapObjectDef = def as MapObjectDefinition;
                if(mapObjectDef.UpgradeTypeId!=null)
                    mapObjectDef.UpgradeTypeDef = GetDefinition<MapObjectDefinition>(mapObjectDef.UpgradeTypeId);
            }
            if(def is IslandDefinition){
                var islandDef = def as IslandDefinition;
                foreach(var item in islandDef.Items){
                    if(item.ItemType!=null)
                        item.Definition = GetDefinition<MapObjectDefinition>(item.ItemType);
                }
            }
        }

        mNewItemsAvailable = new Dictionary<int, List<string>>();

        // The final pass builds two indexes over every mDefs entry: map item type to mDefs keys,
        // and unlock level to TypeIds. Entries with a null or empty MapItemType are left out of
        // the first; non-object definitions, those without restrictions, and those whose level is
        // null or not positive are left out of the second.
        mMapItemsTypes = new Dictionary<string, List<string>>();
        foreach( var x in mDefs )
        {
            if( x.Value is MapObjectDefinition )
            {
                var itemDef = x.Value as MapObjectDefinition;
                var mapItem = itemDef.MapItemType;
                if( !string.IsNullOrEmpty( mapItem ) )
                {
                    if( !mMapItemsTypes.ContainsKey( mapItem ) ) mMapItemsTypes[mapItem] = new List<string>();
                    mMapItemsTypes[mapItem].Add( x.Key );
                }
            }

            var obj = x.Value as ObjectDefinition;
            if( obj == null )
                continue;


            var minLevelRestrict = obj.Restrictions;

            if( minLevelRestrict == null )
                continue;

            // Example: a MinAvailableLevel of 5 adds the TypeId to the list for 5, while null
            // becomes 0 and is skipped. This index stores TypeId, whereas mMapItemsTypes stores
            // the mDefs key.
            var lvl = minLevelRestrict.MinAvailableLevel??0;

            if( lvl <= 0 )
                continue;

            if( !mNewItemsAvailable.ContainsKey( lvl ) )
                mNewItemsAvailable.Add( lvl, new List<string>() );

            mNewItemsAvailable[lvl].Add( x.Value.TypeId );
        }
    }

    /// <summary>
    /// Returns a new dictionary holding only the events whose IsActive(0) is true; Events must be
    /// loaded, or this throws.
    /// </summary>
    public Dictionary<EventManager.EventTypes, EventDefinition> GetActiveEvents()
    {
        return Events
            .Where(p => p.Value.IsActive(0))
            .ToDictionary(p => p.Key, p => p.Value);
    }

    /// <summary>
    /// Returns a new dictionary with the same entries, so callers cannot add or remove events in
    /// Events, though the EventDefinition objects are shared.
    /// </summary>
    public Dictionary<EventManager.EventTypes, EventDefinition> GetEvents()
    {
        return Events
            .ToDictionary(p => p.Key, p => p.Value);
    }

    /// <summary>
    /// Starts from the definition's Buyable flag, then applies the active MarketSaleDefinition
    /// event's override for this id when that override sets Buyable. Example: a non-buyable item
    /// whose override has Buyable true returns true while the sale runs; an override with Buyable
    /// null keeps the base value. An unknown id throws through GetDefinition&lt;T&gt;.
    /// </summary>
    public bool IsBuyable(string typeId)
    {
        bool isBuyable = GetDefinition<ObjectDefinition>(typeId).Buyable;

        MarketSaleDefinition.MapItemOverrideDefinition mItemOverride = null;
        var mSaleDefinition = _container.Use<IActiveEventsHolder>().GetActiveEventDescription<MarketSaleDefinition>();
        if (mSaleDefinition != null && mSaleDefinition.MapItemOverrides.ContainsKey(typeId))
        {
            mItemOverride = mSaleDefinition.MapItemOverrides[typeId];
        }
        if (mItemOverride != null)
        {
            if (mItemOverride.Buyable != null)
                isBuyable = mItemOverride.Buyable.Value;
        }
        return isBuyable;
    }

    /// <summary>
    /// True only for a dragon definition whose TypeId equals one of the random egg entries. Other
    /// kinds of definition short-circuit before RandomEggs is read, while dragons require it to be
    /// loaded.
    /// </summary>
    public bool IsRandomEgg(IDefinition def)
    {
        if (def is DragonDefinition 
            && RandomEggs.eggs.Values.FirstOrDefault(egg => egg.TypeId == def.TypeId) != null) return true;
        return false;
    }

    /// <summary>
    /// Unlike IsBuyable, this checks that some market event is active via GetActiveMarketEvent,
    /// then reads overrides from the loaded MarketSale property rather than the active event's
    /// description. The type is Event only when the override has a BuyCost, but EventDef is set
    /// whenever an override entry exists. Example: an active event with an override cost returns
    /// that cost, type Event and MarketSale.
    /// </summary>
    public BuyCostValue GetMapItemBuyCost(string typeId)
    {
        GameCurrency buyCost = GetDefinition<ObjectDefinition>(typeId).BuyCost;

        MarketSaleDefinition mSaleDefinition = null;
        MarketSaleDefinition.MapItemOverrideDefinition mItemOverride = null;
        if (_container.Use<IActiveEventsHolder>().GetActiveMarketEvent() != null && MarketSale.MapItemOverrides.ContainsKey(typeId))
        {
            mItemOverride = MarketSale.MapItemOverrides[typeId];
            mSaleDefinition = MarketSale;
        }

        BuyCostValue.MarketCostType type = BuyCostValue.MarketCostType.Normal;
        if (mItemOverride != null && mItemOverride.BuyCost != null)
        {
            type = BuyCostValue.MarketCostType.Event;
            buyCost = mItemOverride.BuyCost;
        }

        return new BuyCostValue() { CostType = type, CostValue = buyCost, EventDef = mSaleDefinition };
    }

    /// <summary>
    /// Soft lookup: a missing id is logged and returns null instead of throwing; a null id makes
    /// ContainsKey throw ArgumentNullException.
    /// </summary>
    public BaseDefinition GetDefinition(string id)
    {
        var def = mDefs.ContainsKey(id) ? mDefs[id] : null;
        if( def == null )
        {
            DebugLogs.D.Log( "Common", string.Format( "Not found definition with id {0}", id ) );
        }

        return def;
    }

    public bool HasDefinition(string id)
    {
        return mDefs.ContainsKey(id);
    }

    /// <summary>
    /// Strict lookup used by the load's link pass and by the buy helpers: a missing id throws, and
    /// a stored definition of another type throws InvalidCastException at the cast. Because it is
    /// virtual, an override also changes how CreateDefinitions links upgrades and island items.
    /// </summary>
    public virtual T GetDefinition<T>(string id) where T : BaseDefinition
    {
        T knownDef;

        if (mDefs.ContainsKey(id))
        {
            knownDef = (T)mDefs[id];
        }
        else
        {
            throw new Exception(String.Format("Nonexistent def '{0}'", id));
        }

        return knownDef;
    }

    /// <summary>
    /// Scans the cached Dragons list linearly and returns null when no dragon has that TypeId,
    /// unlike GetDefinition&lt;T&gt;, which throws.
    /// </summary>
    public DragonDefinition GetDragonDefinition(string typeId)
    {
        var dragons = Dragons;
        foreach(var dragon in dragons)
        {
            if(dragon.TypeId == typeId)
            {
                return dragon;
            }
        }
        return null;
    }

    /// <summary>
    /// Only exact levels match: items unlocking at 5 are returned for level 5 but not for 6. The
    /// stored list itself is returned, so a caller that changes it alters the index; a level with
    /// no entries gets a new empty list.
    /// </summary>
    public List<string> GetNewItemsAvailable(int playerLevel)
    {
        if (!mNewItemsAvailable.ContainsKey(playerLevel))
        {
            return new List<string>();
        }
        return mNewItemsAvailable[playerLevel];        
    }

    /// <summary>
    /// The key is the enum member name in lower case; a missing key throws KeyNotFoundException,
    /// unlike GetActivityStory, which returns null.
    /// </summary>
    public StreamPost GetStreamDefinition(StreamReason streamReason)
    {
        string key = streamReason.ToString().ToLower();
        return mSharingPosts[key];
    }

    public ActivityStory GetActivityStory(StreamReason streamReason)
    {
        string key = streamReason.ToString().ToLower();
        if (!mActivityStories.ContainsKey(key))
        {
            return null;
        }
        return mActivityStories[key];
    }

    /// <summary>
    /// Returns the active MarketSaleDefinition event's override for this definition's TypeId, or
    /// null when no such event is active or it has no entry for the id.
    /// </summary>
    private MarketSaleDefinition.MapItemOverrideDefinition GetMapItemOverride(ObjectDefinition def)
    {
        var dynSale = _container.Use<IActiveEventsHolder>().GetActiveEventDescription<MarketSaleDefinition>();
        if (dynSale != null && dynSale.MapItemOverrides.ContainsKey(def.TypeId))
        {
            return dynSale.MapItemOverrides[def.TypeId];
        }
        return null;
    }

    /// <summary>
    /// Returns the minimum level as an int: the definition's MinAvailableLevel, or 0 when it has no
    /// restrictions or no level, replaced by an active sale override's MinAvailableLevel when that
    /// is set. Example: a base level of 10 with an override of 3 returns 3, and with no override it
    /// returns 10.
    /// </summary>
    public int IsDefMinLevelRestrict(ObjectDefinition def)
    {
        int result = 0;
        if (def.Restrictions != null)
        {
            result = def.Restrictions.MinAvailableLevel ?? 0;
        }
        
        var dynamicOverride = GetMapItemOverride(def);

        if (dynamicOverride != null)
        {
            if (dynamicOverride.MinAvailableLevel != null)
            {
                result = dynamicOverride.MinAvailableLevel.Value;
            }
        }
        return result;
    }

    /// <summary>
    /// Result of GetMapItemBuyCost: CostValue is the price to charge, CostType tells whether an
    /// event override supplied it, and EventDef is the sale whose override entry matched, or null.
    /// </summary>
    public class BuyCostValue
    {
        public enum MarketCostType
        {
            Normal,
            Event
        }

        public MarketCostType CostType;
        public GameCurrency CostValue;
        public MarketSaleDefinition EventDef;
    }

    #region Variables
    private IDefGenerator _mDefGenerator;

    /// <summary>
    /// Every listed build type maps to the same appstore prefix; a build type not listed here makes
    /// the products group throw during load.
    /// </summary>
    private readonly Dictionary<Garsatia.Core.Config.BuildType, string> mProductBuildPrefix = new Dictionary<Garsatia.Core.Config.BuildType, string>
        {
            {Garsatia.Core.Config.BuildType.iOS,"appstore"},
            {Garsatia.Core.Config.BuildType.iOSHD,"appstore"},
            {Garsatia.Core.Config.BuildType.iOS_INT,"appstore"},
            {Garsatia.Core.Config.BuildType.iOS_INT_HD,"appstore"},
            {Garsatia.Core.Config.BuildType.Android,"appstore"},
            {Garsatia.Core.Config.BuildType.Android_INT,"appstore"},
            {Garsatia.Core.Config.BuildType.Web,"appstore"},
            {Garsatia.Core.Config.BuildType.Amazon, "appstore" },
            {Garsatia.Core.Config.BuildType.Wp, "appstore" },
            {Garsatia.Core.Config.BuildType.Wp_INT, "appstore" }
        };

    /// <summary>
    /// Contains all definitions
    /// </summary>
    private Dictionary<string, BaseDefinition> mDefs = new Dictionary<string, BaseDefinition>();
    /// <summary>
    /// Contains crops definitions
    /// </summary>
    private List<CropDefinition> mCrops;
    /// <summary>
    /// Contains islands definitions
    /// </summary>
    private List<IslandDefinition> mIslands;
    /// <summary>
    /// Contains habitat definitions
    /// </summary>
    private List<HabitatDefinition> mHabitats;
    /// <summary>
    /// Contains dragon definitions
    /// </summary>
    private List<DragonDefinition> mDragons;
    /// <summary>
    /// Contains quests definitions
    /// </summary>
    private List<QuestDefinition> mQuests;
    /// <summary>
    /// Contains farm definitions
    /// </summary>
    private List<FarmDefinition> mFarms;
    /// <summary>
    /// Contains DragonQuest obstacles definitions
    /// </summary>
    private List<DragonQuestObstacleDefinition> mDragonQuests;

    /// <summary>
    /// Contains all archipelago defs.
    /// </summary>
    private Dictionary<string, ArchipelagoDefinition> mArchipelagos;
    /// <summary>
    /// Contains token definitions
    /// </summary>
    private Dictionary<string, TokenDefinition> mTokens;

    /// <summary>
    /// Keyed by property names from sharing_settings_data; null until sharing_settings loads.
    /// </summary>
    private Dictionary<string, StreamPost> mSharingPosts; // sharing data
    /// <summary>
    /// Keyed by the property names under activity_story; null until sharing_settings loads.
    /// </summary>
    private Dictionary<string, ActivityStory> mActivityStories; // sharing data
    /// <summary>
    /// Keys are unlock levels above zero and values are TypeIds; replaced at the end of
    /// CreateDefinitions.
    /// </summary>
    private Dictionary<int, List<string>> mNewItemsAvailable = new Dictionary<int, List<string>>(); //map items available on levels
    /// <summary>
    /// Keys are MapItemType values and values are mDefs keys; exposed through MapItemTypes.
    /// </summary>
    private Dictionary<string,List<string>> mMapItemsTypes = new Dictionary<string, List<string>>();

    #endregion
}
