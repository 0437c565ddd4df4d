/*
 * Component holding one texture and a tile factor that defaults to 1.
 */
#region

using UnityEngine;

#endregion

public class IslandTexture : MonoBehaviour
{
    #region Public Fields

    public Texture2D mTexture;
    public float mTile = 1f;

    #endregion
}
