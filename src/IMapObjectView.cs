/*
 * Visual side of a map object: it exposes its model and click handler, keeps its own position and
 * rotation, and manages a loadable upgrade view, tutorial highlighting and effects.
 */
using System;
using UnityEngine;

public interface IMapObjectView : IObjectView {
	event Action<IMapObjectView> RotationCompleted;

	Vector3 Position { get; }
	int Rotation { get; }

	Vector3 TargetModelPosition { get; }

	IMapObjectModel Model { get; }
	Clickable Clickable { get; }

	void ShowScreen();
	void SetPosition(Vector3 pos);
	void SetRotation(int rotation);
	void RotateTo(int rotation);
	Vector3 CalcViewCenter();
	Vector3? GetEffectPointPosition();
	MapRect GetGridBounds();
	/// <summary>
	/// Completion is reported through onLoadDone, so work that needs the upgrade view must go in
	/// that callback.
	/// </summary>
	void LoadUpgradeView(Action onLoadDone);
	void PrepareForUpgrade();
	void UnloadUpgradeView();
	Vector3 GetSize();
	void ResetUpgradeViewLoaded();
	bool IsUpgradedSizeSame();
	void SetTutorHighlight(bool enabled);
	void RestoreIslandTexture();
	void MoveCamera(IGameCamera gameCamera);
	void AddTutorialViewEffect(string prefabId);
	void RemoveTutorialViewEffects();
}
