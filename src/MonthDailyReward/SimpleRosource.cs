namespace MonthDailyReward
{
    /// <summary>
    /// Defines rewarding balance resourses for giving
    /// </summary>
    public enum SimpleRosource
    {
        /// <summary>
        /// Player gold (doblons) balance
        /// </summary>
        game_balance,
        /// <summary>
        /// Player soft currency balance
        /// </summary>
        real_balance,
        /// <summary>
        /// Player boosters
        /// </summary>
        food,
        /// <summary>
        /// Player dragons experience
        /// </summary>
        xp
    }
}
