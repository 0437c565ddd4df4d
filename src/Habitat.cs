// Habitat component (in its prefabs): the local rect on the ground where the habitat's dragons stand.
using UnityEngine;

public class Habitat : MonoBehaviour
{
    /// <summary>x and y are the local x and z of the rect's corner; width and height its sides.</summary>
    public Rect mSize = new Rect(0f, 0f, 1f, 1f);

    /// <summary>The child that holds the dragons, made on first use.</summary>
    public Transform Dragons
    {
        get
        {
            Transform dragons = transform.Find("Dragons");
            if (dragons == null)
            {
                dragons = new GameObject("Dragons").transform;
                dragons.parent = transform;
                dragons.localPosition = Vector3.zero;
            }
            return dragons;
        }
    }
}
