/*
 * Bundle loading dispatcher contract: a settable queue size with count and free space, an Update
 * call, listener registration that returns a bool, and loaded and failed events.
 */
using System;

namespace PriteRen.Loading
{
    public interface IResourceDispatcher : IServiceBase
    {
        event Action OnFailed;

        event Action<OneRes> OnLoaded;

        int QueueSize { get; set; }

        int Count { get; }

        void Uninit();

        bool AddListener(string name, string resName, Action onDone);

        void Update();

        int FreeSpace { get; }

        bool StartLoadingBundle(OneRes resource, string crc = "");
    }
}
