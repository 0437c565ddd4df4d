// uGUI image that shows a sprite of an NGUI atlas by name (the atlas art is not shipped: the sprite is a placeholder of that name).
using UnityEngine;
using UnityEngine.UI;

namespace uGUI
{
    public class ImageFromNguiAtlas : Image
    {
        public string spriteName;

        void Awake()
        {
            SetSprite();
        }

        public void SetSprite()
        {
            sprite = string.IsNullOrEmpty(spriteName) ? null : new Sprite { name = spriteName };
        }
    }
}
