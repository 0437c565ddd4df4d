/*
 * Shows a serialized NGUI label with new text and either hides or shows the paired colored button
 * next to it.
 */
using UnityEngine;

public class LabelAndButtonMediator : MonoBehaviour {

	[SerializeField]
	UILabel mLabel;

	[SerializeField]
	ColoredButton mButton;
	
	public void ShowLabel(string label)
	{
		NGUITools.SetActive(mLabel.gameObject, true);
		mLabel.text = label;
		NGUITools.SetActive(mButton.gameObject, false);
	}

	public void ShowLabelAndButton(string label)
	{
		NGUITools.SetActive(mLabel.gameObject, true);
		mLabel.text = label;
		NGUITools.SetActive(mButton.gameObject, true);
	}
}
