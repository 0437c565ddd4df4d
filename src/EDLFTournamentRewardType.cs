// Tournament reward kinds: what count a reward step is reached by.
public enum EDLFTournamentRewardType
{
    BATTLE_POINTS,
    WIN_STREAK
}
