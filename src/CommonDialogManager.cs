using UnityEngine;
using Assets.Scripts.Common.Managers;

/// <summary>
/// handles Common Platform Dialog Management
/// Encapsulates all the methods for Common Platform in one place
/// </summary>
public class CommonDialogManager : MonoBehaviour {

	private ICommonListener mActionListener;

	#region INITIALIZATION
	
	// Use this for initialization
	// finds or creates the platform listener
	public void Start(){
		InitListener ();
	}

	public ICommonListener ActionListener{
		get{
			// Callers may read this before Start runs, so the first access finds or creates the
			// listener.
			if(mActionListener != null) {
				return mActionListener;
			} else {
				InitListener();
				return mActionListener;
			}
		}
	}

	private void InitListener(){
		mActionListener = FindObjectOfType (typeof(AndroidListener)) as ICommonListener;
		
		// No active AndroidListener was found in the scene, so one is built on a new object.
		if (mActionListener == null) {
			Debug.Log("Try create own listener");
			GameObject obj = new GameObject("AndroidListener");
			obj.AddComponent<PersistentObject>();
			obj.AddComponent<BackButtonListener>();
			mActionListener = obj.AddComponent<AndroidListener>();
		}
	}
	#endregion


}
