/*
 * A colored button with a second label, BeforeSaleLabel, exposed as StrokedText; Resize widens the
 * background to fit both labels plus a gap.
 */
using UnityEngine;

public class DiscountButton : ColoredButton {

	[SerializeField]
	private UISprite Stroke;
	[SerializeField]
	private UILabel BeforeSaleLabel;
	[SerializeField]
	private int WidthGap;

	public void Resize()
	{
		int labelWidth = mLabel.width;
		int beforeSaleOriginWidth  = BeforeSaleLabel.width;
		// For example, labels 80 and 40 wide with a WidthGap of 10 give a background 130 wide.
		mBackground.width = labelWidth + beforeSaleOriginWidth + WidthGap;
	}

	public string StrokedText {
		get { return BeforeSaleLabel.text; }
		set { BeforeSaleLabel.text = value; }
	}
}
