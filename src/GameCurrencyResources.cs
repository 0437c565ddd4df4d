// Stand-in for the game's currency helpers: GameCurrencyTools reads the balances of a GameCurrency.
using Common.Models;

public static class GameCurrencyResources
{
    public static class GameCurrencyTools
    {
        public static long GetGameBalane(GameCurrency currency)
        {
            return currency.GameBalance;
        }

        public static long GetRealBalane(GameCurrency currency)
        {
            return currency.RealBalance;
        }
    }
}
