/*
 * Holds cursor textures assigned in the inspector. Init builds composite cursors by stamping each
 * action icon onto a copy of the default arrow. Init must run before GetCursorTexture, which reads
 * the dictionary it fills and throws for any type not in it. The default cursor is stored as is;
 * each other cursor is a new texture.
 */
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

namespace Assets.Scripts.Core.Cursors
{
    public class CursorCollection : MonoBehaviour, ICursorCollection
    {
        public Texture2D Sell;
        public Texture2D Move;
        public Texture2D Rotate;
        public Texture2D Default;

        Dictionary<Cursors, Texture2D> _cursors;

        public void Init()
        {
            _cursors = new Dictionary<Cursors, Texture2D>
            {
                {Cursors.Sell, PrepareCursor(Sell)},
                {Cursors.Move, PrepareCursor(Move)},
                {Cursors.Rotate, PrepareCursor(Rotate)},
                {Cursors.Default, Default}
            };
        }

        private Texture2D PrepareCursor(Texture2D additional)
        {
            // The buffer is square, sized from both widths minus a 2-pixel overlap; for example, a
            // 32-wide arrow and a 24-wide icon give a 54x54 buffer.
            int bufferWeight = Default.width + additional.width - 2;
            Texture2D buffer = new Texture2D(bufferWeight, bufferWeight);
            FillTransparent(buffer);
            // Unity counts pixel rows from the bottom, so this y places the arrow in the top-left
            // corner.
            buffer.SetPixels(0, buffer.height - Default.height, Default.width, Default.height, Default.GetPixels());
            // The icon starts 2 pixels left of the arrow's right edge, with its bottom at two
            // thirds of the arrow height minus 4; a 32-high arrow gives 21 - 4 = 17.
            buffer.SetPixels(Default.width - 2, Default.height*2/3 - 4, additional.width, additional.height, additional.GetPixels());
            buffer.Apply();
            return buffer;
        }

        private void FillTransparent(Texture2D texture)
        {
            Color32[] col = texture.GetPixels32();

            for (int i = 0; i < col.Length; i++)
            {
                col[i] = new Color32(0, 0, 0, 0);
            }
            texture.SetPixels32(col);
        }

        public Texture2D GetCursorTexture(Cursors cursorType)
        {
            Texture2D tex;
            if (!_cursors.TryGetValue(cursorType, out tex))
            {
                throw new InvalidEnumArgumentException("Undefined cursor type: " + cursorType);
            }
            return tex;
        }
    }
}
