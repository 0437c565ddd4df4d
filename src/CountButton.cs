/*
 * A button with a text label and an optional count badge. It finds its UIButton lazily on the same
 * GameObject and exposes that button's click list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CountButton : MonoBehaviour
{
	[SerializeField] protected UILabel Label = null;

	[SerializeField] protected CountWidget CountWidget = null;

	protected UIButton mButton;

	public UIButton Button
	{
		get
		{
			// Looked up on first access and cached in mButton, so GetComponent runs at most once
			// while the lookup finds a button.
			return mButton ?? (mButton = GetComponent<UIButton>());
		}
	}

	public ICountWidget Count
	{
		get
		{
			return CountWidget;
		}
	}

	public string LabelText
	{
		get
		{
			return Label.text;
		}
		set
		{
			Label.text = value;
		}
	}

	public virtual List<EventDelegate> onClick
	{
		get
		{
			return Button.onClick;
		}
	}
}
