// TokenItemData: one token line of the dragon book (a bonus description, or a map item count towards a target).
public class TokenItemData
{
    /// <summary>
    /// For a count line: Description and BonusDescription stay null and IsSecret stays false.
    /// </summary>
    public TokenItemData(int currentCount, int maxCount, string iconId, string targetId, bool isOwned, TokenInfoElementState state, bool isSelected)
    {
        CurrentCount = currentCount;
        MaxCount = maxCount;
        IconId = iconId;
        TargetId = targetId;
        IsOwned = isOwned;
        State = state;
        IsSelected = isSelected;
    }

    /// <summary>
    /// For a bonus line: the counts stay 0, and IconId and TargetId stay null.
    /// </summary>
    public TokenItemData(string description, string bonusDescription, bool isOwned, bool isSecret, TokenInfoElementState state, bool isSelected)
    {
        Description = description;
        BonusDescription = bonusDescription;
        IsOwned = isOwned;
        IsSecret = isSecret;
        State = state;
        IsSelected = isSelected;
    }

    /// <summary>
    /// Every property has a private setter, so an item never changes after it is constructed.
    /// </summary>
    public int CurrentCount { get; private set; }
    public int MaxCount { get; private set; }
    public string IconId { get; private set; }
    public string TargetId { get; private set; }
    public string Description { get; private set; }
    public string BonusDescription { get; private set; }
    public bool IsOwned { get; private set; }
    public bool IsSecret { get; private set; }
    public TokenInfoElementState State { get; private set; }
    public bool IsSelected { get; private set; }
}
