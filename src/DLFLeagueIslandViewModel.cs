// View model of a league map island: the league member (or the player) the island stands for.
public class DLFLeagueIslandViewModel : ViewModelBase
{
    private DLFEnemyModel mEnemy;
    private IPlayerModel mPlayer;

    public DLFLeagueIslandViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    /// <summary>The league member on the island; null on the player's own island.</summary>
    public DLFEnemyModel Enemy
    {
        get { return mEnemy; }
        set { mEnemy = value; PropertyChanged(() => Enemy); }
    }

    public IPlayerModel Player
    {
        get { return mPlayer; }
        set { mPlayer = value; PropertyChanged(() => Player); }
    }

    public bool IsPlayerIsland
    {
        get { return mEnemy == null; }
    }

    /// <summary>Whom a fight picked on this island is against.</summary>
    public BattlePlayerInfo GetPlayerInfo()
    {
        return new BattlePlayerInfo(mEnemy.Id, mEnemy.Name, mEnemy.Level);
    }
}
