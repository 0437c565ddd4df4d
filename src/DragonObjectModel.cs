/*
 * Declares two interfaces. The first takes a selected DragonObjectModel and exposes the current
 * one. The second takes skill FX loads, screen open and close calls with a camera, and dragon
 * changes.
 */
using UnityEngine;

public interface ITrainingCenterDragonSelectionInitiator
{
	void OnDragonSelected(DragonObjectModel _dragonModel);
	DragonObjectModel CurrentDragon{get;}
}

public interface ITrainingCenterScreenController
{
	void LoadFXForSkill(DLFSkillDefiition _skillDefinition);
	void ScreenOpened(Camera _mainCamera);
	void ScreenClosed(Camera _mainCamera);
	void DragonChanged(DragonObjectModel _dragonModel);
}
