/*
 * Creates a HUD text object under HUDRoot that follows this transform, registers with ChatManager
 * if one exists, and destroys that object along with this component.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Chat Participant")]
public class ChatParticipant : MonoBehaviour
{
	public GameObject prefab;
	public Transform lookAt;

	HUDText mText;

	public HUDText hudText		{ get { return mText; } }

	void Start ()
	{
		// Without a HUD root there is nowhere to parent the text, so the component removes itself.
		if (HUDRoot.go == null)
		{
			Destroy(this);
		}
		else
		{
			GameObject go = NGUITools.AddChild(HUDRoot.go, prefab);
			mText = go.GetComponentInChildren<HUDText>();

			// Make the object we just created follow this one
			UIFollowTarget ft = go.AddComponent<UIFollowTarget>();
			ft.target = transform;

			if (ChatManager.instance != null) ChatManager.instance.AddParticipant(this);
		}
	}

	void OnDestroy () { if (mText != null) Destroy(mText.gameObject); }
}
