/*
 * Turns a rarity into a star sprite name and a star count through a fixed table. SetRarity stores
 * the rarity and then raises change notices, first for the sprite and then for the count.
 */
using System.Collections.Generic;

public class RarityRatingViewModel : ViewModelBase
{
    public RarityRatingViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    static string Star(string _name)
    {
        return "icon_rare_star_" + _name;
    }

    private static readonly string _starOrange = Star("orange");
    private static readonly string _starBlue = Star("blue");
    private static readonly string _starYellow = Star("yellow");
    private static readonly string _starPurple = Star("purple");
    private static readonly string _starRed = Star("red");

    static KeyValuePair<string, int> Pair(string s, int i)
    {
        return new KeyValuePair<string, int>(s, i);
    }

    /// <summary>
    /// For example, Rare gives 1 yellow star, Epic 4 yellow and Mythical 6 red, while Undefined
    /// gives 0 stars. A rarity missing from the table makes both getters throw
    /// KeyNotFoundException.
    /// </summary>
    private readonly Dictionary<Rarity, KeyValuePair<string, int>> _rarityStars = new Dictionary<Rarity, KeyValuePair<string, int>>
    {
        { Rarity.Undefined, Pair(_starOrange, 0)  },
        { Rarity.Common, Pair(_starOrange, 1) },
        { Rarity.Uncommon, Pair(_starBlue, 1) },
        { Rarity.Rare, Pair(_starYellow, 1) },
        { Rarity.Magnificent, Pair(_starYellow, 2) },
        { Rarity.Unique, Pair(_starYellow, 3) },
        { Rarity.Epic, Pair(_starYellow, 4) },
        { Rarity.Legendary, Pair(_starPurple, 5) },
        { Rarity.Mythical, Pair(_starRed, 6) }
    };
    
    public int RarityStarsCount
    {
        get { return _rarityStars[_rarity].Value; }
    }

    public string RarityStarSpriteName
    {
        get { return _rarityStars[_rarity].Key; }
    }
    
    private Rarity _rarity;
    public Rarity Rarity { get { return _rarity; } }

    public void SetRarity(Rarity rarity)
    {
        _rarity = rarity;
        // The sprite name is raised before the count, so stars get their sprite before they are
        // shown.
        PropertyChanged(() => RarityStarSpriteName);
        PropertyChanged(() => RarityStarsCount);
    }
}
