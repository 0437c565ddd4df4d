/*
 * Spawns drop effects at an object's effect point on the map: a prefab, an optional "+N" count
 * text and an optional resource icon. Layer 0 effects are created at once. Other layers go into a
 * TaskQueue keyed by item id and layer. Each EffectTask creates its effect on Start and completes
 * half a second later, driven by this component's Update. Init must run before ShowEffect, because
 * it sets the shared instance, the map view, the data center and the queue dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DropManager : MonoBehaviour
{
	private MapView mMapView;

	/// <summary>
	/// Last known effect-point world position per item id, used when the map view no longer returns
	/// a view for that item.
	/// </summary>
	private Dictionary<int, Vector3> mEffectPoints = new Dictionary<int, Vector3>();

	/// <summary>
	/// Null until Init, which is why Update checks it before iterating.
	/// </summary>
	private Dictionary<string, TaskQueue> mEffects;

	private DataCenter mDataCenter;

	public static DropManager Instance { get; private set; }

	public void Init(MapView _mapView, DataCenter _dataCenter)
	{
		Instance = this;
		mMapView = _mapView;
		mDataCenter = _dataCenter;
		mEffects = new Dictionary<string, TaskQueue>();
	}

	public void ShowEffect(int _itemId, string _effectId, int _goodsNumber = -1, string _typeId = null, int _layer = 0)
	{
		if (_layer == 0) {
			CreateEffect(_itemId, _effectId, _goodsNumber, _typeId);
		} else {
			// Effects with the same item and layer share one queue; for example, item 42 on layer
			// 1 uses key "42_1".
			TaskQueue queue = GetTaskQueue(_itemId, _layer);
			var task = new EffectTask(this, _itemId, _effectId, _goodsNumber, _typeId);
			queue.AddTask(task);
			queue.Start();
		}
	}

	private TaskQueue GetTaskQueue(int _itemId, int _layer)
	{
		string key = string.Format("{0}_{1}", _itemId, _layer);
		TaskQueue queue;
		if (!mEffects.TryGetValue(key, out queue)) {
			queue = new TaskQueue();
			mEffects[key] = queue;
		}
		return queue;
	}

	private class EffectTask : AAsyncTask
	{
		private const float EFFECT_DURATION = 0.5f;

		private float mLaunchTime; // время запуска

		private readonly DropManager mDropManager;
		private readonly int mItemId;
		private readonly string mEffectId;
		private readonly int mGoodsNumber;
		private readonly string mTypeId;

		public EffectTask(DropManager _dropManager, int _itemId, string _effectId,
			int _goodsNumber, string _typeId)
		{
			mDropManager = _dropManager;
			mItemId = _itemId;
			mEffectId = _effectId;
			mGoodsNumber = _goodsNumber;
			mTypeId = _typeId;
		}

		public override int Priority
		{
			get { return 0; }
		}

		public override void Start()
		{
			// The start time is recorded here so that Update can measure EFFECT_DURATION from it.
			mLaunchTime = Time.time;
			mDropManager.CreateEffect(mItemId, mEffectId, mGoodsNumber, mTypeId);
		}

		public override void Stop()
		{
		}

		public void Update()
		{
			// A task started at Time.time 10.0 completes on the first frame at or after 10.5. It
			// only completes if DropManager.Update keeps calling this method.
			if (Time.time >= mLaunchTime + EFFECT_DURATION) {
				CallComplete();
			}
		}
	}

	void Update()
	{
		if (mEffects != null) {
			foreach (var queue in mEffects.Values) {
				foreach (AAsyncTask _task in queue.GetRunningTasks()) {
					// The cast holds because ShowEffect only ever adds EffectTask instances to
					// these queues.
					var task = (EffectTask) _task;
					task.Update();
				}
			}
		}
	}

	string GetIconId(string _effectId, string _typeId)
	{
		Dictionary<string, ResourceDefinition> resources = mDataCenter.Definitions.Resources.Resources;
		// An unknown type id returns null, so the effect is shown without an icon.
		if (resources.ContainsKey(_typeId)) {
			return resources[_typeId].IconId;
		}
		return null;
	}

	private void CreateEffect(int _itemId, string _effectId, int _goodsNumber = -1, string _typeId = null)
	{
		// The effect point, then the prefab, then the optional icon are resolved through nested
		// callbacks before instantiation. A missing point logs a warning and drops the effect,
		// while a missing prefab throws.
		GetEffectPoint(_itemId, _effectPoint => {
			if (!_effectPoint.HasValue) {
				D.LogWarning("No effect point for " + _effectId);
				return;
			}

			ResourceStorage.Instance.Get<UnityEngine.Object>(_effectId, _resource => {
				if (_resource == null) {
					throw new Exception("No prefab \"" + _effectId + "\" in storage");
				}

				Action<Texture> effectAction = _icon => {
					GameObject effect = (GameObject) UnityEngine.Object.Instantiate(_resource, _effectPoint.Value, Quaternion.identity);

					// The default of -1 means no count text. "n0" adds group separators, so 1500
					// becomes "+ 1,500" under a culture that uses commas.
					if (_goodsNumber > 0) {
						string _text = string.Format("+ {0:n0}", _goodsNumber);

						if (effect == null) {
							throw new Exception("No effect prefab \"" + _effectId + "\" after Instantiate");
						}

						TextMesh text = effect.GetComponentInChildren<TextMesh>();
						text.text = _text;
					}

					if (_icon != null) {
						if (effect == null) {
							throw new Exception("No effect prefab \"" + _effectId + "\" after Instantiate");
						}

						var iconTransform = effect.transform.FindChild("Icon");
						if (iconTransform == null) {
							throw new Exception("Can't find child with name \"Icon\" in " + _effectId + ".prefab");
						}

						MeshRenderer meshRenderer = iconTransform.GetComponentInChildren<MeshRenderer>();
						if (meshRenderer == null) {
							throw new Exception("Lost MeshRenderer component in " + _effectId + ".prefab");
						}

						meshRenderer.material.mainTexture = _icon;
					}
				};
				
				// With no type id, or no icon for the type, the effect is instantiated immediately
				// without an icon.
				string iconId = _typeId == null ? null : GetIconId(_effectId, _typeId);
				if (iconId == null) {
					effectAction(null);
				} else {
					ResourceStorage.Instance.Get(iconId, effectAction);
				}
			});
		});
	}

	private void GetEffectPoint(int _itemId, Action<Vector3?> _done)
	{
		ObjectView objView = mMapView.GetView(_itemId) as ObjectView;
		// When there is no ObjectView for the item, the cached position is used if one exists;
		// otherwise null is passed.
		if (objView == null) {
			if (mEffectPoints.ContainsKey(_itemId)) {
				_done(mEffectPoints[_itemId]);
			} else {
				_done(null);
			}
			return;
		}

		objView.InitWithModel(() => {
			// TRICK: не у всех СОСов есть эффект-поинт, у родителей - есть
			// поэтому будем искать вглубь родителей (свои пока мешать не будут)
			Transform effectPoint = null;
			Vector3? position = null;
			if (objView.GameView != null) {
				if (objView is MapObjectView) {
					// не ищем вглубь у зданий (ища вглубь у зданий - заберём на поиск очень много времени)
					effectPoint = objView.GameView.transform.Find("EffectPoint");
				} else {
					// но ищем вглубь у CoreView, т.к. у них может не быть эффект-поинта на верхнем уровне
					for (var elem = objView.GameView.transform; effectPoint == null && elem != null; effectPoint = elem.Find("EffectPoint"), elem = elem.parent) {}
				}
			}
			// Only a found point refreshes the cache. If none is found, null is passed even when
			// an older cached position exists.
			if (effectPoint != null) {
				mEffectPoints[_itemId] = effectPoint.transform.position;
				position = effectPoint.transform.position;
			}
			_done(position);
		});
	}
}
