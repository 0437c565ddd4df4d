// Debug memory statistic: a counter's total for one object name (IDifference); no caller reads it yet.
public class MemCount
{
}
