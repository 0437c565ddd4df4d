/*
 * Shows the evolution temple and places dragons into the Habitat component that GetScripts caches
 * from the loaded object; SetDragon waits for instantiation and does nothing if no Habitat was
 * found.
 */
using GameData.Models;
using UnityEngine;

public class EvolutionTempleMapObjectView : DragonLocationView<EvolutionTempleMapObjectModel>
{
	private Habitat _habitat;

	public EvolutionTempleMapObjectView(EvolutionTempleMapObjectModel model, IServiceContainer container) : base (model, container)
	{}

	public override void ShowScreen()
	{
		if (!Initialized)
		{
			return;
		}
		GuiManager.I.ShowScreen<ScreenEvolutionTempleMediator>().Init(this);
	}

	public override void SetDragon(DragonObjectView dragon)
	{
		WhenInstantiated(()=>
			{
				if (_habitat != null)
				{
					DragonLocationTools.SetDragon(_habitat, dragon);
				}
			});
	}

	protected override void GetScripts(GameObject obj)
	{
		base.GetScripts(obj);
		if (obj == null)
		{
			return;
		}
		_habitat = obj.GetComponent<Habitat>();
	}
}
