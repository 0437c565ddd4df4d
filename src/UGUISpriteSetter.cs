// UGUISpriteSetter: sets a sprite by name on the UISprite of its object.
using UnityEngine;

public class UGUISpriteSetter : MonoBehaviour
{
    public string Spritename
    {
        get { return GetComponent<UISprite>().spriteName; }
        set { GetComponent<UISprite>().spriteName = value; }
    }
}
