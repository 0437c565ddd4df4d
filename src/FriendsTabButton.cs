/*
 * A tab button whose enabled state follows whether the EnabledState object is active. Start and
 * every IsEnabled assignment call UpdateToggle. When enabled, UpdateToggle subscribes OnTabChange
 * to the UIToggle's onChange; otherwise it unsubscribes it, switches the toggle off and greys the
 * label through OnTabChange. OnDisable drops the subscription.
 */
using UnityEngine;


public class FriendsTabButton : CountButton
{
	private static readonly Color DISABLED_COLOR = new Color32(191, 191, 191, 255);
	[SerializeField]
	private MonoBehaviour Data;
	[SerializeField]
	private GameObject EnabledState;
	private UIToggle mToggle;


	private void Start()
	{
		UpdateToggle();
	}


	private void UpdateToggle()
	{
		if (mToggle == null)
		{
			mToggle = base.GetComponent<UIToggle>();
		}
		if (IsEnabled)
		{
			EventDelegate.Add(mToggle.onChange, OnTabChange);
		}
		else
		{
			EventDelegate.Remove(mToggle.onChange, OnTabChange);
			mToggle.enabled = false;
		}
		OnTabChange();
	}


	private void OnTabChange()
	{
		if (IsEnabled == false)
		{
			Label.color = DISABLED_COLOR;
		}
	}


	private void OnDisable()
	{
		if (mToggle != null)
		{
			EventDelegate.Remove(mToggle.onChange, OnTabChange);
		}
	}


	public ITabContent Content
	{
		get
		{
			return (Data as ITabContent);
		}
	}


	public bool IsEnabled
	{
		get
		{
			// With no EnabledState assigned, the tab always counts as enabled.
			return (EnabledState == null || EnabledState.activeSelf);
		}
		set
		{
			if (EnabledState != null)
			{
				EnabledState.SetActive(value);
			}
			UpdateToggle();
		}
	}
}
