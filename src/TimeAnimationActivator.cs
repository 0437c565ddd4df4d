using UnityEngine;

public class TimeAnimationActivator : MonoBehaviour {
	public Animation mAnimation;
	public AnimationClip m_Clip;
	public float mTimeActivator = 1;
	
	// Update is called once per frame
	void Update () 
	{
		// Time.time counts from game start, so once passed this calls Play again on every frame.
		if(Time.time>mTimeActivator && mAnimation!=null && m_Clip!=null)
			mAnimation.Play(m_Clip.name);
	}
}
