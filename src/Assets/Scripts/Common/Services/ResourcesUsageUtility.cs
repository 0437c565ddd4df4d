// Stand-in for the game's resources usage service (device memory and storage): it reads this process's heap and frame rate and the disk under persistentDataPath.
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.Common.Services {
	public class ResourcesUsageUtility : ServiceBase, IResourcesUsageUtility {
		public bool ShouldUse { get { return true; } }

		/// <summary>
		/// A new DriveInfo is built on each call, so sizes are read fresh for the drive that holds
		/// persistentDataPath.
		/// </summary>
		private static DriveInfo Drive { get { return new DriveInfo(Path.GetFullPath(Application.persistentDataPath)); } }

		public long GetTotalStorageSpace() { return Drive.TotalSize; }

		public long GetFreeStorageSpace() { return Drive.AvailableFreeSpace; }

		public bool IsStorageAvailable() { return Directory.Exists(Application.persistentDataPath); }

		/// <summary>
		/// The GC's total available memory minus the managed heap's current size; unmanaged
		/// allocations are not subtracted.
		/// </summary>
		public long GetAvailableMemory() { return GetMemoryThreshold() - GC.GetTotalMemory(false); }

		public long GetPssMemory() { return Process.GetCurrentProcess().WorkingSet64; }

		public long GetMemoryThreshold() { return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes; }

		/// <summary>
		/// Low memory means the current memory load has reached the GC's high-load threshold.
		/// </summary>
		public bool IsLowMemory() { return GC.GetGCMemoryInfo().MemoryLoadBytes >= GC.GetGCMemoryInfo().HighMemoryLoadThresholdBytes; }

		public long GetRuntimeTotalMemory() { return GC.GetGCMemoryInfo().HeapSizeBytes; }

		/// <summary>
		/// The heap size from the GC info minus the managed bytes in use right now.
		/// </summary>
		public long GetRuntimeFreeMemory() { return GetRuntimeTotalMemory() - GC.GetTotalMemory(false); }

		public long GetRuntimMaxMemory() { return GetMemoryThreshold(); }

		public double GetHeapAllocatedSize() { return GC.GetTotalMemory(false); }

		public long GetSmoothFPS() { return (long)HUDFPS.Fps; }

		public string GetDebugInfo()
		{
			// Each byte count is divided by 1048576 to give MB. The long values are truncated,
			// while the heap value is a double and keeps its fraction, so 3,670,016 heap bytes
			// shows as 3.5.
			return string.Format("heap: {0} MB, process: {1} MB, free storage: {2} MB, fps: {3}",
				GetHeapAllocatedSize() / 1048576, GetPssMemory() / 1048576, GetFreeStorageSpace() / 1048576, GetSmoothFPS());
		}
	}
}
