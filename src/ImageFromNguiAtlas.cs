// Stand-in for the game's ImageFromNguiAtlas: a uGUI image that shows a sprite named from an NGUI atlas (the sprite is a blank placeholder with that name).
using UnityEngine;
using UnityEngine.UI;

public class ImageFromNguiAtlas : Image
{
    [SerializeField] private UIAtlas mAtlas;

    public string spriteName;

    void Awake()
    {
        SetSprite();
    }

    public void SetSprite()
    {
        if (string.IsNullOrEmpty(spriteName))
            sprite = null;
        else
            sprite = new Sprite { name = spriteName };
    }
}
