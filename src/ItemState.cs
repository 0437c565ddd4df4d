/// <summary>
/// Six map item states covering building, idle, crafting and upgrade-finished stages.
/// </summary>
public enum ItemState
{
	BeingBuilt,
	BuiltAndAwaitingClick,
	Idle,
	Crafting,
	CraftingFinishedAndAwaitingClick,
	UpgradeFinishedAndAwaitingClick,
}
