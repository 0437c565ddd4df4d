// Tab widget: its id, icon and name; a click or Select marks it selected and reports it.
using System;
using UnityEngine;

public class TabMediator : MonoBehaviour
{
	[SerializeField]
	private UIButton mButton;

	[SerializeField]
	private UISprite mIcon;

	[SerializeField]
	private UILabel mName;

	[SerializeField]
	private UILabel mNumbers;

	[SerializeField]
	private GameObject mSelected;

	public event Action<TabMediator> OnTabSelected;

	public string TabId { get; private set; }

	public bool IsSelected { get; private set; }

	/// <summary>numbers is the count shown on the tab (hidden at 1 or less).</summary>
	public TabMediator Init(string tabId, string iconId, string name, int numbers = 1, bool showName = true)
	{
		TabId = tabId;
		mIcon.spriteName = iconId;
		mName.text = Locale.Instance.GetString(name);
		NGUITools.SetActive(mName.gameObject, showName);
		mNumbers.text = numbers.ToString();
		NGUITools.SetActive(mNumbers.gameObject, numbers > 1);
		EventDelegate.Add(mButton.onClick, Select);
		SetSelected(false);
		return this;
	}

	public void Select()
	{
		SetSelected(true);
		if (OnTabSelected != null)
			OnTabSelected(this);
	}

	public void SetSelected(bool selected)
	{
		IsSelected = selected;
		NGUITools.SetActive(mSelected, selected);
	}
}
