/*
 * Search box widget. It raises its onChange listeners only when the input text really differs from
 * the last value it dispatched. A cancel button clears the input. Dispose removes its event
 * mappings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SearchWidget : MonoBehaviour, IDisposable
{
	[SerializeField]
	UIInput Input = null;

	[SerializeField]
	UIButton CancelSearch = null;

	private string mText;

	/// <summary>
	/// The event map is created when the field is initialised and is emptied and released in
	/// Dispose.
	/// </summary>
	EventMap mEvents = EventMapManager.Instance.CreateEventMap();
	
	[HideInInspector]
	public List<EventDelegate> onChange = new List<EventDelegate>();

    void Start()
    {
		mEvents.Map(CancelSearch.onClick, CleanupSearch);
		mEvents.Map(Input.onChange, InputChangeHandler);
    }

	private void InputChangeHandler()
	{
		// mText advances only when there are valid listeners. Text therefore keeps the last value
		// that was dispatched, and a change made while no one listens is reported later.
		if(mText != Input.value && EventDelegate.IsValid(onChange))
		{
			mText = Input.value;
			EventDelegate.Execute(onChange);
		}
	}

	public void CleanupSearch()
	{
		// Clears only the input; any notification then comes through the input's own change event.
		Input.value = string.Empty;
	}

	public string Text  {
		get { return mText; } 
		set { Input.value = value;}
	}

	public void Dispose()
	{
		mEvents.UnmapAll();
		mEvents = null;
	}
}
