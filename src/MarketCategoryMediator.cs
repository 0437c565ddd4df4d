// Shop category cell: its name, icon and "new" counter; a click reports the cell.
using System;
using UnityEngine;

public class MarketCategoryMediator : MonoBehaviour
{
	[SerializeField]
	private UIButton mButton;

	[SerializeField]
	private UILabel mName;

	[SerializeField]
	private UISprite mIcon;

	[SerializeField]
	private CountWidget mCounter;

	private int _newCounter;

	public event Action<MarketCategoryMediator> OnClicked;

	public string CategoryId { get; private set; }

	public UIButton Button
	{
		get { return mButton; }
	}

	/// <summary>The badge shows while the count is above 0.</summary>
	public int NewCounter
	{
		get { return _newCounter; }
		set
		{
			_newCounter = value;
			mCounter.Value = value;
			mCounter.Visible = value > 0;
		}
	}

	public MarketCategoryMediator Init(string categoryId, string name, string iconId, int newCounter)
	{
		CategoryId = categoryId;
		mName.text = Locale.Instance.GetString(name);
		mIcon.spriteName = iconId;
		NewCounter = newCounter;
		EventDelegate.Add(mButton.onClick, Click);
		return this;
	}

	private void Click()
	{
		if (OnClicked != null)
			OnClicked(this);
	}
}
