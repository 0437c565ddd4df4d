// Stand-in for the game's Android memory and storage plug-in: it reads this process's heap and
// the free space of the disk under persistentDataPath.
using System;
using System.IO;
using UnityEngine;

public class AndroidResourcesUsageUtility : MonoBehaviour
{
    public static AndroidResourcesUsageUtility Instance { get; private set; }

    public void Init()
    {
        Instance = this;
    }

    public long GetAvailableMemory()
    {
        return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes - GC.GetTotalMemory(false);
    }

    public bool IsStorageAvailable()
    {
        return Directory.Exists(Application.persistentDataPath);
    }

    public long GetFreeStorageSpace()
    {
        return new DriveInfo(Path.GetFullPath(Application.persistentDataPath)).AvailableFreeSpace;
    }

    public double GetHeapAllocatedSize()
    {
        return GC.GetTotalMemory(false);
    }
}
