using UnityEngine;

/// <summary>
/// AsyncTask that checks if server is available and updates game
/// </summary>
public class AsyncServerCheckTask : ContainerAsyncTask {

	public override void Start() {
		base.Start ();
		var hardwarInfo = Container.Use<IHardwareInfo> ();
		// The check runs only when RunFullTest returns true. Otherwise startup stops here, as
		// Core stops on a failed hardware test: the queue is stopped, not completed.
		if (hardwarInfo.RunFullTest ()) {
			SetupJsVersion ();

			var serverAndVersionChecker = new ServerAndVersionChecker ();
			// Registered before Check so other container users can reach the same checker.
			Container.RegisterInstance<ServerAndVersionChecker> (serverAndVersionChecker);
			serverAndVersionChecker.OnError += OnFail;
			serverAndVersionChecker.OnServerStateChecked += OnSuccess;
			serverAndVersionChecker.Check ();
		} else {
			Queue.ForceStop ();
		}
	}

	//For logic updates during offline
	void SetupJsVersion()
	{
		// Defaults are written only when the key is missing, so a stored version survives
		// restarts. The first run starts at version 1.
		if (!UnityEngine.PlayerPrefs.HasKey ("LocalGameLogicVersionNumber")) {
			PlayerPreferences.SetPreference("LocalGameLogicVersionNumber", 1);			
		}

		if (!UnityEngine.PlayerPrefs.HasKey ("LocalGameLogicVersionHash")) {
			PlayerPreferences.SetPreference("LocalGameLogicVersionHash", string.Empty);
		}

		var serverInfo = Container.Use<IConfig> ();
		serverInfo.LocalJSVersion = UnityEngine.PlayerPrefs.GetInt ("LocalGameLogicVersionNumber");
	}


	/// <summary>
	/// The bool from the checker is ignored. Any checked state completes the task.
	/// </summary>
	void OnSuccess(bool obj) {
		CallComplete();
	}
	
	void OnFail(string message) {
		var lobbyLoader = Container.Use<ISceneUpdater> ();
		lobbyLoader.GameDataLoaderOnReload (message);
		// Stopping the queue keeps later startup tasks from running after the reload request.
		Queue.ForceStop ();
	    ClearCallbacks();
	}
}
