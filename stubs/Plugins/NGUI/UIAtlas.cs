// Stand-in for NGUI: UIAtlas, the sprite sheet that sprites name their sprites from (no art is loaded).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
