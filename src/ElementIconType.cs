// ElementIconType: which set of element icons a row of element icons shows.
public enum ElementIconType
{
    MarketIcon
}
