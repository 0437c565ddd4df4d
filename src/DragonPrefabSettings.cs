/*
 * Holds two preview instances of one dragon, a default and a grown one, and switches which one is
 * on display by moving objects rather than enabling them. CreatePreviewObject instantiates a
 * prefab, and SetCurrent or SetDragonGrownStage picks the shown instance and caches its Creature
 * component. DestroyPreviewObject removes an instance at once. These methods share mObject as the
 * current selection, and both the default and grown fields must be assigned before switching
 * stages has any effect.
 */
using UnityEngine;

public class DragonPrefabSettings : MonoBehaviour 
{
    [HideInInspector]
    public string mSettingName;
    [HideInInspector]
    public string mGrownDragonSettingName;
    [HideInInspector]
    public GameObject mObject;
    [HideInInspector]
    public Creature mCreature;
    [HideInInspector]
    public GameObject mObjectDefault;
    [HideInInspector]
    public GameObject mObjectGrown;
    [HideInInspector]
    public GameObject mDragonPrefab;
    [HideInInspector]
    public GameObject mDragonPrefabGrown;
    [HideInInspector]
    public bool mShowSaveButton;

    void Awake()
    {
        // The save button starts hidden on every Awake, whatever value was serialized.
        mShowSaveButton = false;
    }

    void HidePreviewObject(GameObject _object, bool _hide)
    {
        if (_object == null)
            return;

        // Hiding moves the object to x = 100 instead of deactivating it. Showing moves it
        // back to the origin.
        if (_hide)
            _object.transform.position = new Vector3(100f, 0f, 0f);
        else
            _object.transform.position = Vector3.zero;
    }

    public void DestroyPreviewObject(GameObject _object)
    {
        if (_object == null)
        {
            Debug.LogError("Can't destroy GameObject");
            return;
        }
        // DestroyImmediate removes the object during this call rather than at the end of the
        // frame, as Destroy would.
        DestroyImmediate(_object);
    }

    public void SetCurrent(GameObject _object)
    {
        if (_object == null)
        {
            // A null argument clears the selection but leaves mCreature and every object's
            // position unchanged.
            mObject = null;
            return;
        }

        // Reselecting the current object returns early, so nothing moves and mCreature is not
        // searched again.
        if (mObject == _object)
            return;

        // Only one sibling is hidden. Any object other than the default hides the default, and
        // selecting the default itself falls to the else branch and hides the grown object.
        if (_object != mObjectDefault)
        {
            HidePreviewObject(mObjectDefault, true);
        }
        else if (_object != mObjectGrown)
        {
            HidePreviewObject(mObjectGrown, true);
        }
        HidePreviewObject(_object, false);
        mObject = _object;
        // GetComponentInChildren searches the object itself and then its descendants.
        mCreature = mObject != null ? mObject.GetComponentInChildren<Creature>() : null;
    }

    public void SetDragonGrownStage(bool _grown)
    {
        // Nothing happens unless both stage objects exist.
        if (mObjectGrown != null && mObjectDefault != null)
        {
            if (_grown)
            {
                if (mObject == mObjectGrown)
                    return;

                SetCurrent(mObjectGrown);
            }
            else
            {
                if (mObject == mObjectDefault)
                    return;

                SetCurrent(mObjectDefault);
            }
        }
    }

    public void CreatePreviewObject(out GameObject _object, GameObject _prefab)
    {
        _object = Instantiate(_prefab) as GameObject;
        // If the instance is not a GameObject, _object stays null and only an error is logged.
        if (_object == null)
        {
            Debug.LogError("Can't create GameObject from prefab");
            return;
        }
    }
}
