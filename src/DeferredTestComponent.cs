/*
 * Calls a stored action once a delay passes, a set number of times, then deactivates its
 * GameObject; a static helper reuses or adds one under a texture loader.
 */
using UnityEngine;

class DeferredTestComponent : MonoBehaviour
{
	double counter;
	int loops;
	System.Action callAction;
	float time;

	public DeferredTestComponent()
	{
	}

	public void Init(System.Action _call, float _time = 3.0f, int _loops = 1)
	{
		counter = 0.0f;
		time = _time;
		callAction = _call;
		loops = _loops;
		gameObject.SetActive(true);
	}

	public static void InitTextureLoadingTest(TextureLoaderMediator textureLoader, System.Action _call)
	{
		DeferredTestComponent _comp = null;
		// Passing true also finds inactive components, so one disabled after a previous run is
		// reused.
		DeferredTestComponent[] comps = textureLoader.gameObject.GetComponentsInChildren<DeferredTestComponent>(true);
		if (comps.Length > 0)
		{
			_comp = comps[0];
		}
		if (_comp == null)
		{
			_comp = NGUITools.AddChild<DeferredTestComponent>(textureLoader.gameObject);
		}
		_comp.Init(_call, Random.value, 1);
	}

	public void Update()
	{
		if (callAction == null)
			return;
		counter += Time.deltaTime;
		// counter is never reset, so loops 2 fires on two consecutive frames.
		if (time > counter)
			return;
		if (loops == -1)
			return;
		callAction();
		if (loops > 0)
		{
			--loops;
			if (loops == 0)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
