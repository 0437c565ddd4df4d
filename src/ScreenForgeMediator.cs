// Stand-in for the game's ScreenForgeMediator: the forge's map-object screen (name, move, sell, upgrade, speed-up). Its crafting and storage dialogs (DialogArmoryMediator) are not written yet.
using Garsatia.Gui;

[PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(ScreenForgeMediator), "ScreenForge")]
public class ScreenForgeMediator : ScreenMapObjectMediator
{
}
