// GiftsDefinition: the gifts section (gifts.giftTypes keyed by the resource type sent) and the rules for sending one.
using System.Collections.Generic;

public class GiftsDefinition : BaseDefinition
{
    public class Gift
    {
        public string GiftId;
        public string GiftItemType;
        public string GiftDesc;
        public AJSValue Data;
    }

    public GiftsDefinition(string typeId, AJSValue hash, IDefGenerator generator, IServiceContainer container) : base(typeId, hash, generator)
    {
        Data = hash;
        Gifts = new Dictionary<string, Gift>();
        if (hash == null || !hash.HasProperty("giftTypes"))
            return;
        AJSValue types = hash["giftTypes"];
        foreach (string id in types.GetPropertyNames())
        {
            AJSValue def = types[id];
            Gifts[id] = new Gift
            {
                GiftId = id,
                GiftItemType = id,
                GiftDesc = def.HasProperty("desc") ? def["desc"].AsString : id,
                Data = def
            };
        }
    }

    public AJSValue Data { get; private set; }

    public Dictionary<string, Gift> Gifts { get; private set; }

    /// <summary>A free gift is left for today (the shared logic counts them).</summary>
    public bool CanSendFreeGiftToDay()
    {
        return SharedLogicQuery.Instance.Player.GetFreeGiftsLeft() > 0;
    }

    public bool CanSendGift()
    {
        return Gifts.Count > 0 && CanSendFreeGiftToDay();
    }

    /// <summary>An empty type asks for any gift; a known friend is needed either way.</summary>
    public bool CanSendGift(string giftItemType, FriendInfo friend)
    {
        if (friend == null)
            return false;
        return string.IsNullOrEmpty(giftItemType) ? Gifts.Count > 0 : Gifts.ContainsKey(giftItemType);
    }

    public bool CanSendThisGiftFree(string giftItemType)
    {
        return Gifts.ContainsKey(giftItemType) && CanSendFreeGiftToDay();
    }
}
