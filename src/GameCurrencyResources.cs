// Currency helpers: GameCurrencyTools reads the balances of a GameCurrency.
using Common.Models;

public static class GameCurrencyResources
{
    public static class GameCurrencyTools
    {
        public static int GetGameBalane(GameCurrency currency)
        {
            return (int)currency.GameBalance;
        }

        public static int GetRealBalane(GameCurrency currency)
        {
            return (int)currency.RealBalance;
        }
    }
}
