/*
 * Local loading finishes synchronously. StartLoadingBundle loads the bundle through
 * LocalResourceLoader at once and parks the resource in mLoaded. The next Update drains that list
 * front to back, notifying subscribers and raising the loaded event for each. AddListener can
 * still attach callbacks while a resource waits there.
 */
namespace PriteRen.Loading.Local
{
	using System;
	using System.Collections.Generic;
	using PriteRen.Loading;
	using UnityEngine;

	public class ResourceQueue : AResourceQueue
	{
		private int mQueueSize;
		private List<OneRes> mLoaded = new List<OneRes>();
		
		private LocalResourceLoader mLocalLoader;

		public ResourceQueue(int queueSize)
		{
			this.mQueueSize = queueSize;
			mLocalLoader = new LocalResourceLoader();
		}

		public override int Count 
		{ 
			get 
			{ 
				return (mLoaded == null) ? 0 : mLoaded.Count; 
			} 
		}

		public override int FreeSpace
		{ 
			get 
			{ 
				// Example: a size of 4 with one resource waiting gives 3.
				return mQueueSize - this.Count;
			} 
		}

		public override bool StartLoadingBundle(OneRes resource, string crc = "")
		{
			DebugLogs.D.Log(DebugTags.Resources, resource.Name + " start loading");

			if (string.IsNullOrEmpty(resource.Name))
			{
				return false;
			}
			
			// A fresh dictionary is passed, so the asset lists LoadLocal records are discarded.
			// Only its loading of LoadOnStart assets into ResourceStorage has an effect.
			mLocalLoader.LoadLocal(resource, new Dictionary<string, List<AssetInfo>>());
			mLoaded.Add(resource);
			return true;
		}

		public override bool AddListener(string name, string resName, Action onDone)
		{
			foreach (var res in mLoaded)
			{
				if (res != null && res.Name == name)
				{
					res.OnDone.Add(onDone);
					if (!string.IsNullOrEmpty(resName) && !res.ResToLoad.Contains(resName))
					{
						res.ResToLoad.Add(resName);
					}

					// True only between StartLoadingBundle and the next Update; ResToLoad gets no
					// duplicate names.
					return true; //когда ресурс уже загружен, но notify еще не вызывался, т.е. data == null
				}
			}

			return false;
		}

		public override void Update()
		{
			while (mLoaded.Count > 0)
			{
				var res = mLoaded[0];
				mLoaded.RemoveAt(0);
				if (res.OnDone != null && res.OnDone.Count > 0)
				{
					res.NotifySubscribers();
				}

				this.InvokeOnLoaded(res);
			}
		}

		public override void Uninit()
		{
			mLoaded.Clear();
		}
	}
}
