/*
 * Spawns visual effect prefabs at map objects' effect points. Effects either show immediately or
 * run through per-item, per-layer task queues whose tasks complete half a second after spawning.
 * The placement point is resolved asynchronously from the object's view and cached per item id.
 * When no model or view exists, the cached point or a distant fallback is used instead. The
 * prefab, and optionally an icon texture looked up by type id, load asynchronously from resource
 * storage, and the finished instance gets parameters, a "+N" amount label and the icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateMonoObject("Managers", true)]
public class EffectManager : ServiceBaseMonoBehaviour, IDisposable {
    /// <summary>
    /// Fallback spawn position for items with neither a live view nor a cached point.
    /// </summary>
    private static readonly Vector3 FarAwayPosition = new Vector3(10000, 10000, 10000);
    /// <summary>
    /// Queues keyed "itemId_layer", created on first use by GetTaskQueue.
    /// </summary>
    private Dictionary<string, TaskQueue> mEffects = new Dictionary<string, TaskQueue>();

    private class EffectTask : AAsyncTask {
        private const float EFFECT_DURATION = 0.5f;

        private readonly EffectManager _mEffectManager;
        private readonly int mItemId;
        private readonly string mEffectId;
        private readonly int mGoodsNumber;
        private readonly string mTypeId;
        private float mLaunchTime;

        public EffectTask(EffectManager effectManager, int _itemId, string _effectId, int _goodsNumber, string _typeId) {
            _mEffectManager = effectManager;
            mItemId = _itemId;
            mEffectId = _effectId;
            mGoodsNumber = _goodsNumber;
            mTypeId = _typeId;
        }

        public override int Priority {
            get {
                return 0;
            }
        }

        /// <summary>
        /// Launch time is recorded before the effect is requested, so the 0.5 s countdown starts at
        /// task start, not when asynchronous loading finishes.
        /// </summary>
        public override void Start() {
            base.Start();

            mLaunchTime = Time.time;
            _mEffectManager.CreateEffect(mItemId, mEffectId, mGoodsNumber, mTypeId);
        }

        public override void Stop() {
        }

        public void Update() {
            if (Time.time >= mLaunchTime + EFFECT_DURATION) {
                CallComplete();
            }
        }
    }

    private IMapView mMapView { get { return Use<IMapView>(); } }
    private IDataCenter mDataCenter { get { return Use<IDataCenter>(); } }

    /// <summary>
    /// Layer 0 bypasses the queues entirely. Any other layer adds an EffectTask to the queue for
    /// that item and layer; for item 42 and layer 1, that is key "42_1". A _goodsNumber of 0 or
    /// below shows no amount label.
    /// </summary>
    public void ShowEffect(int _itemId, string _effectId, int _goodsNumber = -1, string _typeId = null, int _layer = 0) {
        if (_layer == 0) {
            CreateEffect(_itemId, _effectId, _goodsNumber, _typeId);
        } else {
            var taskQueue = GetTaskQueue(_itemId, _layer);
            taskQueue.AddTask(new EffectTask(this, _itemId, _effectId, _goodsNumber, _typeId), false);
            taskQueue.Start();
        }
    }

    /// <summary>
    /// Last effect point returned by each item's view, reused by GetFakePosition when the view is
    /// gone.
    /// </summary>
    private Dictionary<int, Vector3> mEffectPoints = new Dictionary<int, Vector3>();

    private void Update() {
        if (mEffects != null) {
            foreach (var taskQueue in mEffects.Values) {
                foreach (ATask task in taskQueue.GetRunningTasks()) {
                    ((EffectTask)task).Update();
                }
            }
        }
    }

    private TaskQueue GetTaskQueue(int _itemId, int _layer) {
        var key = string.Format("{0}_{1}", _itemId, _layer);
        TaskQueue taskQueue;
        if (!mEffects.TryGetValue(key, out taskQueue)) {
            var newQueue = new TaskQueue();
            mEffects[key] = newQueue;
            taskQueue = newQueue;
        }
        return taskQueue;
    }

    private void CreateEffect(int itemId, string effectId, int goodsNumber = -1, string typeId = null) {
        GetEffectPoint(itemId, effectPoint => {
            // A null point, which only comes from the view's own callback, drops the effect with a
            // warning.
            if (!effectPoint.HasValue) {
                DebugLogs.D.LogWarning("Common", "No effect point for " + effectId);
                return;
            }
            CreatEffectInPoint(itemId, effectId, goodsNumber, effectPoint.Value, typeId);
        });
    }

    private void CreatEffectInPoint(int itemId, string effectId, int goodsNumber, Vector3 effectPoint, string typeId = null) {
        // Checked again in InstantiateEffect because the resource callbacks may arrive after
        // disposal.
        if (IsDisposed) {
            return;
        }

        Use<IResourceStorage>().Get<UnityEngine.Object>(effectId, this, resource => {
            // The icon texture is fetched only when a type id was given and GetIconId finds an
            // icon for it; otherwise the effect is instantiated without a texture.
            var iconId = typeId == null ? null : GetIconId(effectId, typeId);
            if (iconId == null) {
                InstantiateEffect(null, itemId, effectId, goodsNumber, resource, effectPoint);
            } else {
                Use<IResourceStorage>().Get<UnityEngine.Texture>(iconId, this, texture => InstantiateEffect(texture, itemId, effectId, goodsNumber, resource, effectPoint), false, true);
            }
        }, false, true);
    }

    void InstantiateEffect(Texture texture, int itemId, string effectId, int goodsNumber, UnityEngine.Object resource, Vector3 effectPoint) {
        if (resource == null) {
            // A missing prefab throws instead of being skipped.
            throw new Exception("No prefab \"" + effectId + "\" in storage");
        }

        if (IsDisposed) {
            return;
        }

        var effect = Use<Instantiator>().InstantiateAtRoot(resource, effectPoint, Quaternion.identity);
        var parameters = effect.GetComponent<EffectParameters>();
        if (parameters != null) {
            parameters.Values.Add("texture", texture);
            parameters.Values.Add("item_id", itemId);
        }
        if (goodsNumber > 0) {
            // The n0 format adds group separators and no decimals; for example, 1234 becomes "+
            // 1,234" under an English culture.
            var goodsNumberStr = string.Format("+ {0:n0}", goodsNumber);
            var number = effect.GetComponentInChildren<TextMesh>();
            if (number == null) {
                throw new Exception("Lost TextMesh component in \"" + effectId + "\".prefab");
            }
            number.text = goodsNumberStr;
        }

        if (texture != null) {
            // A prefab without an "Icon" child silently ignores the texture, but one whose Icon
            // has no MeshRenderer throws.
            var icon = effect.transform.Find("Icon");
            if (icon != null) {
                var meshRenderer = icon.GetComponentInChildren<MeshRenderer>();
                if (meshRenderer == null) {
                    throw new Exception("Lost MeshRenderer component in " + effectId + ".prefab");
                }

                // Accessing renderer.material gives this instance its own material copy, so other
                // instances of the prefab are unaffected.
                meshRenderer.material.mainTexture = texture;
            }
        }
    }

    private Vector3 GetFakePosition(int itemid) {
        if (mEffectPoints.ContainsKey(itemid)) {
            return mEffectPoints[itemid];
        }

        return FarAwayPosition;
    }

    /// <summary>
    /// Calls _done synchronously for the fallbacks and asynchronously through the view otherwise.
    /// Only non-null view results are cached.
    /// </summary>
    private void GetEffectPoint(int _itemId, Action<Vector3?> _done) {
        var model = Use<IDataCenter>().ModelsPool.GetObjectModel(_itemId);
        if (model == null) {
            _done(GetFakePosition(_itemId));
            return;
        }

        var view = Use<IMapView>().GetView(model.ItemId);
        if (view == null) {
            _done(GetFakePosition(_itemId));
            return;
        }

        view.GetEffectPoint(result => {
            if (result.HasValue) {
                mEffectPoints[_itemId] = result.Value;
            }

            _done(result);
        });
    }

    /// <summary>
    /// Resource definitions are checked before dragons, so a type id found in both resolves to the
    /// resource icon. The dragon dictionary is rebuilt on every call, and ToDictionary throws if
    /// two dragons share a TypeId.
    /// </summary>
    private string GetIconId(string effectId, string typeId) {
        var resources = mDataCenter.Definitions.Resources.Resources;
        if (resources.ContainsKey(typeId)) {
            return resources[typeId].IconId;
        }

        var dragonsDictionary = mDataCenter.Definitions.Dragons.ToDictionary(x => x.TypeId);
        if (dragonsDictionary.ContainsKey(typeId)) {
            return dragonsDictionary[typeId].IconEggId;
        }

        return null;
    }
}
