/*
 * Service that reports device storage, memory, runtime heap and frame-rate figures, and combines
 * them into a debug string.
 */
namespace Assets.Scripts.Common.Services {
	public interface IResourcesUsageUtility : IServiceBase {
		bool ShouldUse { get; }
		long GetTotalStorageSpace();
		long GetFreeStorageSpace();
		bool IsStorageAvailable();

		long GetAvailableMemory();

		long GetPssMemory();
		long GetMemoryThreshold();
		bool IsLowMemory();
	
		long GetRuntimeTotalMemory();
		long GetRuntimeFreeMemory();
		long GetRuntimMaxMemory();

		/// <summary>
		/// The heap figure is a double, unlike the long-valued memory getters.
		/// </summary>
		double GetHeapAllocatedSize();

		long GetSmoothFPS();

		string GetDebugInfo();
	}
}
