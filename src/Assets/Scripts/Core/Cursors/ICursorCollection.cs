/*
 * Maps each cursor kind from the Cursors enum to the Unity texture that draws it.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Cursors
{
    public interface ICursorCollection
    {
        Texture2D GetCursorTexture(Cursors cursorType);
    }
}
