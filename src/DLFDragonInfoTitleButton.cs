/*
 * Implements a two-tab switch in which each tab has an active graphic, a passive graphic and a
 * panel. Only the tab named by mActiveState shows its active graphic and panel. Start hooks up
 * both buttons and applies the serialized starting state, which defaults to the second tab.
 * Clicking the tab that is already active does nothing; otherwise the state flips and UpdateActive
 * refreshes the view.
 */
using UnityEngine;
using Garsatia.Gui;

public class DLFDragonInfoTitleButton : View<ViewModelBase>
{
	/// <summary>
	/// Selects which tab's active graphic and panel are visible.
	/// </summary>
	private enum eTitleButtonsState
	{
		active_first 	= 0,
		active_second	= 1
	}

	[SerializeField]
	private UIButton mButton_1;
	[SerializeField]
	private GameObject mActiveButton_1;
	[SerializeField]
	private GameObject mPassiveButton_1;

	[SerializeField]
	private UIButton mButton_2;
	[SerializeField]
	private GameObject mActiveButton_2;
	[SerializeField]
	private GameObject mPassiveButton_2;

	[SerializeField]
	private GameObject mPanel_1;
	[SerializeField]
	private GameObject mPanel_2;

	[SerializeField]
	private eTitleButtonsState mActiveState = eTitleButtonsState.active_second;

	void Start()
	{
		Events.Map(mButton_1.onClick, OnActiveButton1Click);
		Events.Map(mButton_2.onClick, OnActiveButton2Click);
		UpdateActive();
	}

	private void UpdateActive()
	{
		// All six objects are set on every call, so the result depends only on mActiveState and
		// not on what was visible before.
		mActiveButton_2.gameObject.SetActive(mActiveState == eTitleButtonsState.active_second);
		mPassiveButton_2.gameObject.SetActive(!(mActiveState == eTitleButtonsState.active_second));
		mPanel_2.SetActive(mActiveState == eTitleButtonsState.active_second);

		mActiveButton_1.gameObject.SetActive(mActiveState == eTitleButtonsState.active_first);
		mPassiveButton_1.gameObject.SetActive(!(mActiveState == eTitleButtonsState.active_first));
		mPanel_1.SetActive(mActiveState == eTitleButtonsState.active_first);
	}

	public void OnActiveButton1Click()
	{
		if (mActiveState == eTitleButtonsState.active_first)
		{
			return;
		}

		mActiveState = eTitleButtonsState.active_first;
		UpdateActive();
	}

	private void OnActiveButton2Click()
	{
		if (mActiveState == eTitleButtonsState.active_second)
		{
			return;
		}

		mActiveState = eTitleButtonsState.active_second;
		UpdateActive();
	}

	public override ViewType ViewType
	{
		get { return ViewType.Dialog; }
	}
}
