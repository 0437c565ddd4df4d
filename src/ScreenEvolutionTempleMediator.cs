// ScreenEvolutionTempleMediator: the evolution temple's map-object screen (name, move, sell, upgrade, speed-up).
using Garsatia.Gui;

[PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(ScreenEvolutionTempleMediator), "ScreenEvolutionTemple")]
public class ScreenEvolutionTempleMediator : ScreenMapObjectMediator
{
}
