// Facebook payments currency (the player's local currency for web prices).
public class CurrencyVO
{
}
