/// <summary>
/// Plain data holder for one achievement: identifier, name, description, type and state codes, step
/// counts with their formatted text, progress, icon URLs and last-update time.
/// </summary>
public class GPGAchievementMetadata
{
	public string formattedCompletedSteps;

	public string achievementId;

	public string achievementDescription;

	public int numberOfSteps;

	public int type;

	public double lastUpdatedTimestamp;

	public string formattedNumberOfSteps;

	public int state;

	public double progress;

	public string revealedIconUrl;

	public string unlockedIconUrl;

	public string name;

	public int completedSteps;
}
