// The start: does the engine's part for the game. It starts the server stand-in where the client
// config's connection points, builds what the scene holds (the main camera, the Core object with its
// serialized references) and runs frames until the loading screen closes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class Program
{
    private const int MaxFrames = 30 * 120;

    public static int Main(string[] args)
    {
        // The server stand-in keeps its worlds in memory only, so each run is a new device unless
        // PERSISTENT_DATA_PATH names one.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")))
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"))).FullName);
        // The status URL comes from the client config, as the game reads it.
        TextAsset config = Resources.Load<TextAsset>("Content/config");
        JObject doc = JObject.Parse(config.text);
        Uri statusUrl = new Uri((string)doc["connections"][(string)doc["currentConnection"]]);

        Server.GameServer server = new Server.GameServer(Server.GameServer.CheckoutCdnFolder());
        server.Start(statusUrl.IsLoopback ? statusUrl.Port : 0);
        Console.WriteLine("Server stand-in at " + server.StatusUrl + ", data in " + Application.persistentDataPath);

        Type coreType = Assembly.Load("Assembly-CSharp").GetType("Core");
        if (coreType == null)
        {
            Console.WriteLine("Core is not in the build yet (see NotBuilt.props): nothing to start.");
            server.Stop();
            return 1;
        }

        Component core = BuildScene(coreType);

        bool ready = EngineLoop.RunUntil(() => IsReady(core), MaxFrames);
        Console.WriteLine(ready ? "Game ready: the main screen is up after " + Time.frameCount + " frames."
                                : "Game not ready after " + MaxFrames + " frames.");
        server.Stop();
        return ready ? 0 : 2;
    }

    /// <summary>What the scene holds: the main camera with its mover's settings, and the Core object with its serialized references.</summary>
    public static Component BuildScene(Type coreType)
    {
        // Above the map, looking down at its first island's middle (32, 0, 32) from 56.6 away, tilted 45 degrees.
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(32, 40, -8);
        camera.transform.rotation = Quaternion.Euler(45, 0, 0);
        Component mover = camera.AddComponent(coreType.Assembly.GetType("CameraMover"));
        Dictionary<string, float> settings = new Dictionary<string, float> {
            { "mMinDistance", 20 }, { "mMaxDistance", 90 }, { "mMoveSpeed", 5 }, { "mSelectMoveSpeed", 3 }, { "mZoomSpeed", 5 },
            { "mZoomConst", 60 }, { "mRotationSpeed", 5 }, { "mTiltSpeed", 1 }, { "mMinTiltAngle", 30 }, { "mMaxTiltAngle", 70 } };
        foreach (KeyValuePair<string, float> setting in settings)
            mover.GetType().GetField(setting.Key).SetValue(mover, setting.Value);

        GameObject coreObject = new GameObject("Core");
        Component core = coreObject.AddComponent(coreType);
        SetSerialized(core, "mGuiManager", "GUIManager", "GUIManager");
        SetSerialized(core, "mMemoryChart", "SimpleLineChart", "MemoryChart");
        SetSerialized(core, "mFpsMeter", "HUDFPS", "FPS");
        return core;
    }

    // The scene wires each reference to an object of its own, as the serialized scene would.
    private static void SetSerialized(Component owner, string field, string typeName, string objectName)
    {
        Type type = owner.GetType().Assembly.GetType(typeName);
        FieldInfo info = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
        if (type != null && info != null)
            info.SetValue(owner, new GameObject(objectName).AddComponent(type));
    }

    // Core drops the loading prefab once the Initializer has finished and the loading dialog closed.
    private static bool IsReady(Component core)
    {
        return Get(core, "mInitializer") != null && Get(core, "mLoadingPrefab") == null && Time.frameCount > 1;
    }

    private static object Get(Component owner, string field)
    {
        return owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }
}
