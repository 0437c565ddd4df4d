// Debug memory statistic: one entry of a counter's list by object name (IDifference); no caller reads it yet.
public class CountByName
{
}
