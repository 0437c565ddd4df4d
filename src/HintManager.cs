// The game's hint manager: binds a hint to a widget; pressing the widget shows the hint
// (OnHintCreated) and releasing it takes the hint away (OnHintRemoved).
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class HintManager : ServiceBase, IHintManager
{
	/// <summary>
	/// One widget's hint together with the press handler subscribed for it, kept so that UnbindHint
	/// can unsubscribe the very same delegate.
	/// </summary>
	private class Binding
	{
		public HintData Data;
		public UIEventListener.BoolDelegate OnPress;
	}

	private static HintManager sInstance;

	public static HintManager Instance
	{
		get { return sInstance ?? (sInstance = new HintManager()); }
	}

	private readonly Dictionary<Component, Binding> mBindings = new Dictionary<Component, Binding>();
	/// <summary>
	/// The hint on screen, or null; at most one is shown at a time.
	/// </summary>
	private HintData mShown;

	public event Action<HintData, Component> OnHintCreated;

	public event Action<HintData> OnHintRemoved;

	public void BindHint(Component _element, string _text, TextHintData.Align _align = TextHintData.Align.Auto, Transform _anchor = null)
	{
		BindHint(_element, new TextHintData(_text, _align) { Anchor = _anchor });
	}

	public void BindHint(Component _element, HintData _data)
	{
		Binding binding;
		if (mBindings.TryGetValue(_element, out binding))
		{
			// A widget holds one hint: binding again replaces its data.
			binding.Data = _data;
			return;
		}
		binding = new Binding { Data = _data };
		// The handler captures the component, so Press looks up the binding's current data and
		// picks up later rebinds.
		binding.OnPress = (go, pressed) => Press(_element, pressed);
		UIEventListener.Get(_element.gameObject).onPress += binding.OnPress;
		mBindings.Add(_element, binding);
	}

	public void UnbindHint(Component _element)
	{
		Binding binding;
		if (!mBindings.TryGetValue(_element, out binding))
			return;
		mBindings.Remove(_element);
		// Unity's comparison makes a destroyed widget equal null, so its listener is left alone,
		// but the binding is still dropped.
		if (_element != null)
			UIEventListener.Get(_element.gameObject).onPress -= binding.OnPress;
		if (mShown == binding.Data)
			Remove();
	}

	private void Press(Component _element, bool _pressed)
	{
		Binding binding;
		if (!_pressed || !mBindings.TryGetValue(_element, out binding))
		{
			Remove();
			return;
		}
		// The old hint is removed before the new one is set, so listeners get OnHintRemoved for it
		// before OnHintCreated.
		Remove();
		mShown = binding.Data;
		if (OnHintCreated != null)
			OnHintCreated(mShown, _element);
	}

	private void Remove()
	{
		if (mShown == null)
			return;
		// mShown is cleared before the event fires, so a handler that calls back in finds no hint
		// and does not remove it twice.
		HintData removed = mShown;
		mShown = null;
		if (OnHintRemoved != null)
			OnHintRemoved(removed);
	}
}
