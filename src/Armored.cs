// Armored dragon script: it wears one armor set, a copy of the set's prefab under the dragon, replacing the one worn before.
using UnityEngine;

public class Armored : MonoBehaviour
{
    private GameObject mWorn;

    public void Set(ArmorSet armorSet)
    {
        if (mWorn != null)
            Destroy(mWorn);
        mWorn = (GameObject)Instantiate(armorSet.gameObject);
        mWorn.transform.SetParent(transform, false);
    }
}
