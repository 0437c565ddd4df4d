/*
 * Shows a market tag: SetLabel sets the label to the locale string stored under "label_" plus the
 * id, then colors the background from a fixed table keyed by the same id.
 */
using UnityEngine;
using System.Collections.Generic;

public class MarketElementLabel: MonoBehaviour {
	
	[SerializeField] private UILabel mLabel;
	[SerializeField] private UISprite mBackground;
	
	private static readonly Dictionary<string, Color> mColorDict = new Dictionary<string, Color>() {
		{"new", new Color(0.57254905f, 0.80784315f, 0.15686275f)},
		{"limited", new Color(0.94509804f, 0.4117647f, 0.30980393f)},
		{"popular", new Color(1, 0.63529414f, 0.16078432f)},
		{"bestdeal", new Color(0.8862745f, 0.4509804f, 0.8784314f)},
		{"sale", new Color(0.22745098f, 0.7137255f, 0.9254902f)},
		{"default", Color.green},
	};
	
	public void SetLabel(string labelId) {
		mLabel.text = Locale.Instance.GetString("label_" + labelId);
		// The text is set whatever the id; an id missing from the table, such as "foo", falls back
		// to the "default" entry, which is green.
		if (mColorDict.ContainsKey(labelId)) {
			mBackground.color = mColorDict[labelId];
		} else {
			mBackground.color = mColorDict["default"];
		}
	}
}
