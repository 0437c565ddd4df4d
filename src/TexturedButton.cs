/*
 * Adds a swappable texture image to a labeled button.
 */
using UnityEngine;

public class TexturedButton : LabeledButton
{
	[SerializeField] private UITexture mImage;
	
	public void SetImage( Texture2D _texture )
	{
		mImage.mainTexture = _texture;
	}
}
