/*
 * Drives an NGUI filter button: on each toggle change it swaps its own sprite between the enabled
 * and disabled names and resizes it, and it passes icon, depth, group and selection through to the
 * toggle and sprites. Awake caches the components and subscribes the handler that OnDestroy
 * removes, so the properties need Awake to have run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIToggle))]
[RequireComponent(typeof(UISprite))]
public class ElementsFilterButtonMediator: MonoBehaviour {

	[SerializeField]
	public	string		mEnabledSpriteName;

	[SerializeField]
	public	string		mDisabledSpriteName;

	[SerializeField]
	public	UISprite	mIconSprite;

	[SerializeField]
	public	UILabel		mTextLabel;

	private	UISprite	mToggledSprite;

	private	UIToggle	mToggle;
	
	// Expose the toggle event
	public	List<EventDelegate>	onChange;


	#region MonoBehaviour implementation

	/// <summary>
	/// Throws when no icon sprite is assigned; onChange then refers to the toggle's own list, so
	/// delegates added through it fire on the toggle.
	/// </summary>
	private void Awake() {
		if (mIconSprite == null) {
			throw(new Exception("Wrong prefab settings for ElementsFilterButtonMediator : " + this));
		}
		mToggle = GetComponent<UIToggle>();
		mToggledSprite = GetComponent<UISprite>();
		EventDelegate.Add(mToggle.onChange, OnToggle);
		onChange = mToggle.onChange;
	}

	public void OnToggle() {
		if (mToggle.value) {
			mToggledSprite.spriteName = mEnabledSpriteName;
		} else {
			mToggledSprite.spriteName = mDisabledSpriteName;
		}
		mToggledSprite.MakePixelPerfect();
	}

	#endregion

	public	string	icon {
		get { return mIconSprite.spriteName; }
		set { mIconSprite.spriteName = value; }
	}

	public	int		depth {
		get { return mToggledSprite.depth; }
		// The icon is kept one above the button sprite, so depth 5 puts the icon at 6 and draws it
		// on top.
		set { mToggledSprite.depth = value; mIconSprite.depth = value + 1; }
	}

	public	int		group {
		get { return mToggle.group; }
		set { mToggle.group = value; }
	}

	public	bool	Selected {
		get { return mToggle.value; }
		set { mToggle.value = value; }
	}

    public void SetActiveInput(bool successInput)
    {
        mToggle.enabled = successInput;
    }

    public void ShowLabel()
    {
        NGUITools.SetActive(mIconSprite.gameObject, false);
        NGUITools.SetActive(mTextLabel.gameObject, true);
    }

	void OnDestroy () {
		EventDelegate.Remove(mToggle.onChange, OnToggle);
	}
}
