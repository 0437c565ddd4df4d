/// <summary>
/// Holds the string names of icon assets for balance, experience and food displays.
/// </summary>
class TextureConst
{
	public const string REAL_BALANCE_ICON  = "icon_donate_mini";
	public const string EXP_ICON           = "icon_exp_0";
	public const string GAME_BALANCE_ICON  = "icon_money_mini";
	public const string FOOD_ICON          = "icon_food";
	
}
