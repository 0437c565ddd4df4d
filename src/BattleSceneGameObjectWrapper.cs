/*
 * Exposes battle-scene view objects: a dialog layer, a time-shift button prefab and its live
 * instance.
 */
using UnityEngine;

public class BattleSceneGameObjectWrapper : ServiceBaseMonoBehaviour, IViewService
{
	[SerializeField] public GameObject DialogLayer;

	[SerializeField] public GameObject TimeShiftingButtonPrefab;

	public GameObject TimeShiftingButton { get; set; }
}
