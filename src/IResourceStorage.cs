/*
 * Storage for Unity assets: lookup by name either at once or through callbacks, owner-bound
 * callbacks that can be removed, version and existence checks, release by key, clearing of unused
 * or listed assets, and component prefab instantiation and debug output.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IResourceStorage : IViewService, IServiceBase {

	string GetResourceVersion(string resName);
	bool AssetExists(string assetName);

	void AddResources(string name, UnityEngine.Object resources);

	/// <summary>
	/// Clears the listed assets and returns an int count.
	/// </summary>
	int ClearResources(IEnumerable<PriteRen.AssetInfo> resources);

	T Get<T>(string name) where T : UnityEngine.Object;
	T FixLocalShaders<T>(T source) where T : class;

	void ClearAllLoadedResourcesActions();
	/// <summary>
	/// Callbacks are bound to an owner by default, and RemoveCallBacks drops them for a name and
	/// owner.
	/// </summary>
	void Get<T>(string name, UnityEngine.Object owner, Action<T> callback, bool log = false, bool hasOwner = true) where T : UnityEngine.Object;
	void GetUnsafe<T>(string name, Action<T> callback) where T : UnityEngine.Object;

	string[] LoadedResourcesKeys{get;}

	void RemoveCallBacks(string name, UnityEngine.Object owner);
	
	string GetScriptAsset(string scriptName);
	void Unload(string name);

	void ReleaseResourceByKey(string key, bool forceRelease = false);

    void ClearUnused();
	bool IsUsedAssets(IEnumerable<PriteRen.AssetInfo> resources);

	void ClearCounters();

	void Uninit();

    T Instantiate<T>(string name) where T : Component;

	void Dispose();

	string GetDebugInfo();
}
