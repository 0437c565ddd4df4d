/*
 * Base view contract that binds a model to Unity game objects, including a current and a preview
 * instance. It takes click and release input and reports prefab creation, game view setup and init
 * through events. Init takes an optional done callback, and effect points arrive through a
 * callback whose value may be null.
 */
using System;
using UnityEngine;

public interface IObjectView {

	Action<MouseProxyEvent> OnClick {get; set;}

	GameObject GameInstance {
		get;
	}

	GameObject CurrentInstance {
		get;
	}

	GameObject PreviewInstance {get; set;}

	IObjectModel Model {
		get;
	}

	bool Initialized {
		get;
	}

	int ViewId {
		get;
	}

	string StatePrefabId {
		get;
	}

	event Action<MouseProxyEvent> OnRelease;
	event Action OnPrefabInstantiated;
	event Action<IObjectView> OnSetGameView;
	event Action<IObjectView> OnInitDone;

	void Destroy();

	void Init(Action<IObjectView> done = null);

	void NotifyGameViewSetup();

	bool GetHintPoint(out Vector3 result);

	GameObject CreateEffect(string effectId);

	void SetTimerVisible(bool visible);

	void GetEffectPoint(Action<Vector3?> done);
}
