/// <summary>
/// Thirteen lowercase map item categories, numbered from zero starting with habitat.
/// </summary>
public enum MapItemType
{
	habitat,
	dragon_quest,
	amplifier,
	premium_breeding,
	dlf_training_center,
	obstacles,
	storage,
	buildings,
	farm,
	breed,
	nurcery,
	magic_lab,
	evolution,
}
