/*
 * Shows one team slot: the dragon's level, icon, a background chosen by availability, an armor
 * marker, and a 3D model loaded asynchronously under a preview pivot. Setup must run before a
 * dragon is set, since both clearing and loading use the pivot. Assigning mDragon releases any
 * previous resources and requests the new prefab. OnPrefabLoaded drops results that no longer
 * match the current dragon. Pressing the slot button reports the dragon through OnPressSlotButton.
 */
using System;
using DLFUtils;
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

public class DLFDragonsTeamDragonSelectSlot : MonoBehaviour
{
    DragonModelData3 mCurDragon;
    Transform mSlotPos;
    GameObject mDragonInstance;

    [SerializeField]private UILabel mDraconLavelLable;

    [SerializeField]
    private TextureLoaderMediator mDragonAvatarTexture;

    [SerializeField]private UIButton mButton;

    [SerializeField]private UISprite mBackground;
    [SerializeField]private UISprite mBackgroundBusy;

    [SerializeField]
    Transform _armorPresenceIndicator;

    public Action<DragonModelData3> OnPressSlotButton;

    public DragonModelData3 mDragon
    {
        get
        {
            return mCurDragon;
        }
        
        set
        {
            // Clearing releases resources, hides the slot, and destroys the model and every child
            // under the pivot.
            if (value == null)
            {
                ClearReferencedMeshesFromDragonModel();
                mCurDragon = null;
                NGUITools.SetActive(this.gameObject, false);
                Object.Destroy(mDragonInstance);
                for(var i=0;i<mSlotPos.transform.childCount;i++)
                    Object.Destroy(mSlotPos.transform.GetChild(i).gameObject);
                return;
            }
            
            ClearReferencedMeshesFromDragonModel();
            if (mDragonInstance != null)
            {
                Object.Destroy(mDragonInstance);
                mDragonInstance = null;
            }
            mCurDragon = value;
            mDraconLavelLable.text = mCurDragon.Level.ToString();
            mDragonAvatarTexture.LoadTexture(mCurDragon.Icon);
            NGUITools.SetActive(this.gameObject, true);
            
            ReloadResource();

            // Available dragons get the normal background; any other availability shows the busy
            // one.
            if (mCurDragon.Availability == DragonAvailability.Available)
            {
                NGUITools.SetActive(mBackground.gameObject, true);
                NGUITools.SetActive(mBackgroundBusy.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(mBackground.gameObject, false);
                NGUITools.SetActive(mBackgroundBusy.gameObject, true);
            }
            
            Disabler.SetActive(_armorPresenceIndicator, mCurDragon.Dragon.HasArmor);
        }
    }

    private void OnPrefabLoaded(GameObject _loadedPrefab)
    {
        if (mSlotPos == null)
        {
            return;
        }
        
        // Pivot children are removed before the result is checked, so even a stale load clears
        // what was there.
        for(var i=0;i<mSlotPos.transform.childCount;i++)
            Object.Destroy(mSlotPos.transform.GetChild(i).gameObject);
        
        // Reads as (dragon set and prefab name differs) or (no dragon).
        if (mCurDragon != null && mCurDragon.Def.DragonPrefabName != _loadedPrefab.name || mCurDragon == null)
        {  
           //cleared or already load another dragon so ignore it
            if(mCurDragon != null)
                ReloadResource(); //curdragon is exist but prefab is another, so reload it again
            
            return; 
        }

        mDragonInstance = Instantiate(_loadedPrefab);
        
        SetArmor();
        
        DLFUtility.SetGOParent(mSlotPos, mDragonInstance.transform, DLFUtility.EResetTransformFlags.LOCAL_POSITION | DLFUtility.EResetTransformFlags.LOCAL_ROTATION);
        // The model is shown at 70% of its prefab scale, e.g. 1 becomes 0.7.
        mDragonInstance.transform.localScale = mDragonInstance.transform.localScale*0.7f;
        DLFUtility.SetGOLayer(mDragonInstance.gameObject.transform, 28);
    }

    public void Setup(Transform _slotPosition)
    {
        mSlotPos = _slotPosition;
        EventDelegate.Add(mButton.onClick, OnPressAvatarButton);
    }

    void SetArmor()
    {
        // Armor is put on only when the dragon has some and the player's ShowArmor preference is
        // on.
        if (!mCurDragon.Dragon.HasArmor || !PlayerPreferences.ShowArmor)
        {
            return;
        }

        WearDragonHelper.UpdateArmor(mDragonInstance, mCurDragon.Dragon.ArmorDefinition.SetUrl);
    }

    private void OnPressAvatarButton()
    {
        OnPressSlotButton(mCurDragon);
    }

    public void ClearReferencedMeshesFromDragonModel()
    {
        // Acts only when both a model instance and a dragon exist. It releases the resource kept
        // under the type id and unloads the prefab by name.
        if(mDragonInstance == null) return;

        if (mCurDragon == null)
        {
            return;
        }

        ResourceStorage.Instance.ReleaseResourceByKey(mCurDragon.TypeId);
        ResourceStorage.Instance.Unload(mCurDragon.Def.DragonPrefabName);
    }

    void OnDestroy()
    {
        OnPressSlotButton = null;
        Object.Destroy(mDragonInstance);
        mDragonInstance = null;
    }
    
    void ReloadResource()
    {
        ClearReferencedMeshesFromDragonModel();
        if (mDragonInstance != null)
        {
            Object.Destroy(mDragonInstance);
        }
        
        // Loads asynchronously with this slot as owner; OnPrefabLoaded receives the result.
        ResourceStorage.Instance.Get<GameObject>(mCurDragon.Def.DragonPrefabName, this, OnPrefabLoaded);
    }
}
