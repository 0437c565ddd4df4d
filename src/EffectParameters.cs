// Effect prefab component that carries values (texture, item id) to the effect's own scripts.
using System.Collections.Generic;
using UnityEngine;

public class EffectParameters : MonoBehaviour
{
    public Dictionary<string, object> Values = new Dictionary<string, object>();
}
