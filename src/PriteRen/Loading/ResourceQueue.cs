/*
 * Keeps a set of in-flight asset bundle downloads, each with its own retry state, and reports
 * results through the base class's loaded and failed callbacks. Subclasses supply the URL for a
 * bundle name and version. A failure other than a timeout is counted in LoadingFailed and retried
 * after a growing pause, which only Update starts, so Update must be called regularly. Timeouts
 * fail at once, and Uninit drops every pending load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriteRen;
using UnityEngine;

namespace PriteRen.Loading
{
    public abstract class ResourceQueue : AResourceQueue
    {
        private readonly int _maxFails;

        /// <summary>
        /// Retry pauses in seconds; the array length also sets the fail limit of six. Example:
        /// failures one to five wait 2, 4, 8, 16 and 32 seconds, and the sixth gives up.
        /// </summary>
        private readonly float[] _retryPauses = new float[] { 1f, 2f, 4f, 8f, 16f, 32f };

        private readonly int _queueSize;

        protected readonly IServiceContainer _container;

        /// <summary>
        /// Downloads not yet completed, failed for good or cleared; loader callbacks find their
        /// entry by comparing the ResBundle reference.
        /// </summary>
        private readonly List<ResToLoad> _current = new List<ResToLoad>();

        protected ResourceQueue(int queueSize, IServiceContainer container)
        {
            _queueSize = queueSize;
            _container = container;

            _maxFails = _retryPauses.Length;
        }

        public override int Count { get { return _current == null ? 0 : _current.Count; } }

        /// <summary>
        /// Example: a queue size of 4 with 3 loads in progress leaves 1.
        /// </summary>
        public override int FreeSpace { get { return _queueSize - Count; } }

        protected abstract string GetBundleLoadUrl(string name, int version);

        public override bool StartLoadingBundle(OneRes resource, string crc = "")
        {
            var url = GetBundleLoadUrl(resource.Name, resource.Version);
            DebugLogs.D.Log(DebugTags.Resources, url + " start loading");

            // An empty URL refuses the load without tracking it, so no callback will fire for it.
            if (string.IsNullOrEmpty(url))
                return false;

            _current.Add(new ResToLoad(resource));
            CreateLoadingRequest(resource, url, resource.Version, crc);

            return true;
        }

        private void CreateLoadingRequest(OneRes resource, string url, int version, string crc)
        {
            var requestTimeout = _container.Use<IConfig>().BundleRequestTimeout;
            // Version 0 picks the unversioned request overload; any other value, including the -1
            // used by uncached reloads, goes to the versioned one, both with the configured
            // timeout.
            var www = version == 0
                ? _container.Use<Network.WebRequestBridge.IRequestFactory>().CreateBundleRequest(url, crc, requestTimeout, _container)
                : _container.Use<Network.WebRequestBridge.IRequestFactory>().CreateBundleRequest(url, version, crc, requestTimeout, _container);

            DebugLogs.D.Log(DebugTags.Resources, "WEB: " + url);

            // A fresh loader replaces whatever ResBundle the resource held, so retries must read
            // the old URL before calling this.
            resource.ResBundle = new BundleLoader();
            resource.ResBundle.Load(www, resource.Name);

            resource.ResBundle.OnComplete += ResBundleOnComplete;
            resource.ResBundle.OnError += LoadingFailed;
        }

        private void RetryLoad(ResToLoad current)
        {
            current.WaitingForRetry = true;
            // The fail count is already incremented and is 1 to 5 here, so the index stays inside
            // the six-entry table; example: the second failure waits 4 seconds.
            current.WaitTime = Time.time + _retryPauses[current.FailsCount];
        }

        private void CheckRetryTime(ResToLoad current)
        {
            if (current == null) return;
            if (Time.time < current.WaitTime) return;

            // Kept aside because each reload path reads the URL from the current loader and then
            // replaces it; the old loader is closed only after the new request exists.
            var oldRes = current.Resource.ResBundle;

            switch (current.ReloadType)
            {
                case ReloadType.Cached:
                    ReloadWithCache(current);
                    break;

                case ReloadType.CachedAfterCleanCahe:
                    CleanCaheAndReload(current);
                    break;

                case ReloadType.NonCached:
                    ReloadWithoutCahe(current);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            oldRes.Close();
            current.WaitingForRetry = false;
        }

        private void ReloadWithCache(ResToLoad current)
        {
            var newUrl = SetRetryParam(current.Resource.ResBundle.AWebRequest.Url, current.FailsCount);
            CreateLoadingRequest(current.Resource, newUrl, current.Resource.Version, string.Empty);
        }

        private void ReloadWithoutCahe(ResToLoad current)
        {
            CreateLoadingRequest(current.Resource, current.Resource.ResBundle.AWebRequest.Url, -1, current.Resource.Crc);
        }

        private void CleanCaheAndReload(ResToLoad current)
        {
            DebugLogs.D.Log(DebugTags.Resources, "Cleaning cache due to broken bundle error");
            Caching.CleanCache();
            _container.Use<IDeviceBridgeService>().Bridge.ClearDeviceCache();

            // Switching to Cached makes any later retry of this load skip the cache wipe.
            current.ReloadType = ReloadType.Cached;

            var newUrl = SetRetryParam(current.Resource.ResBundle.AWebRequest.Url, current.FailsCount);
            CreateLoadingRequest(current.Resource, newUrl, current.Resource.Version, string.Empty);
        }

        private string SetRetryParam(string url, int retryNumber)
        {
            // Returns the URL unchanged, so cached retries request the same address as the failed
            // attempt.
            return url;
        }

        private void ResBundleOnComplete(RequestLoader requestLoader)
        {
            var current = _current.Find(load => load.Resource.ResBundle == requestLoader);
            // A loader not found in the list has no owner here, so it is closed and ignored.
            if (current == null)
            {
                requestLoader.Close();
                return;
            }

            DebugLogs.D.Log(DebugTags.Resources, "Bundle loaded: " + current.Resource.Name + " ver " + current.Resource.Version);

            // Removed before notifying, so FreeSpace already counts the slot as free during the
            // callback; with no listener nobody takes the loader, so it is closed here.
            _current.Remove(current);
            if (!OnLoadedIsNull)
                InvokeOnLoaded(current.Resource);
            else
                requestLoader.Close();
        }

        private void LoadingFailed(RequestLoader current)
        {
            if (current == null) return;

            var load = _current.Find(item => item.Resource.ResBundle == current);
            if (load == null)
            {
                current.Close();
                return;
            }

            // Timeouts are not retried. If no failed listener is set, the method returns and the
            // entry stays in the list.
            if (current.AWebRequest.ErrorCode == LoaderErrorCode.TIMEOUT)
            {
                if (OnFailedIsNull)
                    return;

                DebugLogs.D.LogError(DebugTags.Resources, string.Format("Timeout error ({0} of {1}) '{2}'{3} {4}", load.FailsCount, _maxFails, load.Resource.ResBundle, current.ErrorCode, current.ErrorMessage));

                _current.Remove(load);
                InvokeOnFailed();
                return;
            }

            // Example: the first non-timeout failure makes the count 1 and schedules a retry; the
            // sixth makes it 6 and gives up.
            ++load.FailsCount;
            if (load.FailsCount >= _maxFails)
                AfterLastRetry(current, load);
            else
                DefineRetryType(current, load);
        }

        private void DefineRetryType(RequestLoader current, ResToLoad res)
        {
            DebugLogs.D.LogWarning(DebugTags.Request, string.Format("Retrying ({0} of {1}) retry delay = {2} '{3}'", res.FailsCount, _maxFails, _retryPauses[res.FailsCount - 1],res.Resource.ResBundle));

            // Errors pointing to a broken or mismatched bundle retry with the original version and
            // no CRC; any other error retries with version -1 and the resource's CRC.
            switch (current.AWebRequest.ErrorCode)
            {
                case LoaderErrorCode.UNSPECIFIED:
                case LoaderErrorCode.CRC_MISMATCH:
                case LoaderErrorCode.INVALID_BUNDLE:
                case LoaderErrorCode.NULL_BUNDLE:
                    res.ReloadType = ReloadType.Cached;
                    break;
                default:
                    res.ReloadType = ReloadType.NonCached;
                    break;
            }

            RetryLoad(res);
        }

        private void AfterLastRetry(RequestLoader current, ResToLoad res)
        {
            // Without a failed listener the entry stays in the list and nothing is reported.
            if (OnFailedIsNull)
                return;

            DebugLogs.D.LogError(DebugTags.Resources, string.Format("Retrying ({0} of {1}) '{2}' last error {3} {4}", res.FailsCount, _maxFails, res.Resource.ResBundle, current.ErrorCode, current.ErrorMessage));

            _current.Remove(res);
            InvokeOnFailed();
        }

        public override bool AddListener(string name, string resName, Action onDone)
        {
            foreach (var current in _current)
            {
                if (current == null || current.Resource.Name != name)
                    continue;

                current.Resource.OnDone.Add(onDone);

                // Several listeners can ask for the same resource name and it is still recorded
                // once; an empty name only adds the callback.
                if (!string.IsNullOrEmpty(resName) && !current.Resource.ResToLoad.Contains(resName))
                {
                    current.Resource.ResToLoad.Add(resName);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Per-download bookkeeping: fail count, whether a retry is pending, when it may start, and
        /// which reload path it uses.
        /// </summary>
        private class ResToLoad
        {
            public ResToLoad(OneRes toLoad)
            {
                Resource = toLoad;
            }

            public OneRes Resource { get; private set; }

            public int FailsCount { get; set; }

            public bool WaitingForRetry { get; set; }

            public float WaitTime { get; set; }

            public ReloadType ReloadType { get; set; }
        }

        public override void Update()
        {
            // Only this loop starts pending retries, once their wait time has passed, so retries
            // stall if Update is not called.
            foreach (var current in _current.Where(current => current != null && current.WaitingForRetry))
                CheckRetryTime(current);
        }

        public override void Uninit()
        {
            foreach (var current in _current.Where(a => !(a == null)))
            {
                if (current.Resource.ResBundle != null)
                {
                    DebugLogs.D.Log(DebugTags.Resources, "Uninited current www loading: " + current.Resource.ResBundle);
                    if (current.Resource.ResBundle.AssetBundle != null)
                        current.Resource.ResBundle.AssetBundle.Unload(true);

                    current.Resource.ResBundle.AWebRequest.Dispose();
                    current.Resource.ResBundle = null;
                }

                if (current.Resource.OnDone != null)
                    current.Resource.OnDone.Clear();
            }

            _current.Clear();
        }
    }
}
