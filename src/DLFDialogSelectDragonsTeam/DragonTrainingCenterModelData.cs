using DLFUtils;
using UnityEngine;

namespace DLFDialogSelectDragonsTeam
{
	public class DragonTrainingCenterModelData : DragonModelData
	{
		public DragonTrainingCenterModelData(DragonObjectModel _dragon, DLFDragonsConfigSelector _factory = null)
			: base(_dragon, _factory)
		{

		}


		/// <summary>
		/// compare dragon level with the level required for training
		/// </summary>
		protected override bool CheckDragonAvailabilityByLevel()
		{
			// True only while Level is below DragonLevelForTrainingRequire; a dragon at exactly
			// that level gives false.
			return (Level < Locator.Def.DLFCommonDefinition.DragonLevelForTrainingRequire);
		}
	}
}
