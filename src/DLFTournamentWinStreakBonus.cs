/// <summary>
/// Holds two integers that Parse reads from an IJSValue hash under the win_streak_bonus and
/// wins_series keys.
/// </summary>
public class DLFTournamentWinStreakBonus 
{
    private const string WIN_STREAK_BONUS_KEY = "win_streak_bonus";
    private const string WINS_SERIES_KEY = "wins_series";

    public int WinStreakBonus { get; private set; }
    public int WinsSeries { get; private set; }
    
    public void Parse(IJSValue _hash)
    {
        WinStreakBonus = _hash[WIN_STREAK_BONUS_KEY].AsInt;
        WinsSeries = _hash[WINS_SERIES_KEY].AsInt;
    }
}
