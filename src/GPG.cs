public enum GPGLeaderboardTimeScope
{
	/// <summary>
	/// Values skip 0, so Today through AllTime are 1 to 3.
	/// </summary>
	Unknown = -1,
	Today = 1,
	ThisWeek,
	AllTime
}

public enum GPGToastPlacement
{
	/**
	 * Place toast at the top of the screen.
	 */
	Top,
	
	/**
	 * Place toast at the bottom of the screen.
	 */
	Bottom,
	
	/**
	 * Place toast in the center of the screen.
	 */
	Center
}
