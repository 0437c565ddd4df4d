// The game's price point rounding step: amounts below Max are rounded up to a multiple of Baze.
public class PricepointSettingsVO
{
    public int Max;

    public int Baze;
}
