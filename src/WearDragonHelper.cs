/*
 * Applies an armor set to a dragon object. After checking the inputs, it loads the armor object by
 * its URL through ResourceStorage. In the load callback, it passes that object's ArmorSet
 * component to the dragon's Armored component.
 */
using UnityEngine;

public class WearDragonHelper
{
    public static void UpdateArmor(GameObject _dragon, string _armorSetUrl)
    {
        if (_dragon == null || _armorSetUrl == null)
            return;

        var mArmored = _dragon.GetComponent<Armored>();
        if (mArmored == null)
            return;

        // An empty URL returns here without loading anything, as a null URL does above.
        if(string.IsNullOrEmpty(_armorSetUrl))
        {
            return;
        }

        ResourceStorage.Instance.Get<GameObject>(_armorSetUrl, _dragon, _set =>
            {
                // If the load fails or the object has no ArmorSet, the error is logged and the
                // dragon's armor is left unchanged.
                if (_set == null)
                {
                    DebugLogs.D.LogError("Common", "Something wrong. Armor "+ _armorSetUrl+" set broken! ");
                    return;
                }

                var mArmorSet = _set.GetComponent<ArmorSet>();
                if (mArmorSet == null)
                {
                    DebugLogs.D.LogError("Common", "Something wrong. Armor " + _armorSetUrl + " have no ArmorSet component! ");
                    return;
                }

                if (mArmored != null)
                    mArmored.Set(mArmorSet);
            }, false, true);
    }
}
