/*
 * Setting realignNow, even in the editor, runs one realignment that offsets the anchor left by
 * half its child widgets' combined width.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UIAnchor))]
public class UIAnchorHorizontalAlignHelper : MonoBehaviour {
	
	public bool realignNow;
	
	void Update() {
		if(realignNow) {
			realignNow = false;
			Realign();
		}
	}
	
	public void Realign() {
		Bounds childBound = NGUIMath.CalculateRelativeWidgetBounds(transform);
		UIAnchor anchor = GetComponent<UIAnchor>();
		anchor.pixelOffset.x = -(childBound.size.x/2);
	}
}
