/*
 * Drives one battle dragon's visuals: animator triggers for attack and damage, named FX spawn
 * points, armor, and floating HUD text for damage, blocks and heals. Init must run first; it
 * caches the Animator and skinned mesh, stores the camera and creates the HUD text. The display
 * methods skip their text when there is no HUD text. PlayAnimation sets an integer parameter to 1,
 * and Update sets both parameters back to 0 once the base layer is in the Attack or DamageTaken
 * state, so each request plays once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DLFDragonController : MonoBehaviour
{
    /// <summary>
    /// Names of integer parameters on the dragon's Animator; setting one to 1 starts the animation,
    /// and Update resets both to 0.
    /// </summary>
    public static readonly string AnimationNameAttack = "AttackIndex";
    public static readonly string AnimationNameDamageTaken = "DamageTakenIndex";

    public Camera TargetCamera { get; private set; }

    [SerializeField] private List<FXPointPair> mFXSpawnPoints;

    [SerializeField] private GameObject mHUDTextPivot;
    [SerializeField] private GameObject mHUDTextPrefab;

    /// <summary>
    /// Full-path hashes of base-layer states; Update compares them with the current state's
    /// fullPathHash.
    /// </summary>
    public static readonly int HashAttack = Animator.StringToHash("Base Layer.Attack");
    public static readonly int HashGetHit = Animator.StringToHash("Base Layer.DamageTaken");
    public static readonly int HashIdle = Animator.StringToHash("Base Layer.Idle");

    public const string BlockDamageFXPrefabName = "DLF_Skill_Damage_Block_01";

    private SkinnedMeshRenderer mCurSkinMesh;
    protected Animator mAnimator;

    private HUDText mHUDText;

    [Serializable]
    public class FXPointPair
    {
        public DLFSkillDefiition.SpawnPointNames mSpawnPointType;
        public Transform mPoint;
    }

    public Transform GetFXPoint(DLFSkillDefiition.SpawnPointNames fXSpawnPointName)
    {
        // Returns the first configured point whose type matches; the requested type must be
        // present in mFXSpawnPoints, because Find yields null when nothing matches.
        return mFXSpawnPoints.Find(c => c.mSpawnPointType == fXSpawnPointName).mPoint;
    }

    public void ShowChanges(List<DLFSkillDefiition.DLFChangedState> _changes)
    {
        if (mHUDText == null)
            return;

        // Only power changes produce text; any other param_name is passed over.
        for (int i = 0; i < _changes.Count; i++)
        {
            switch(_changes[i].param_name)
            {
                case DLFSkillDefiition.ChangedState.power:
                    Color hitColor = Color.white;
					// The number shown is new minus old, so power dropping from 120 to 90 shows
					// "-30".
					string damage_text = (_changes[i].new_value - _changes[i].old_value).ToString();
                    // A critical hit adds a critical label. An element_coef of exactly 0 colours
                    // the number green with no label. A coefficient between 0 and 1 adds a "poor"
                    // label, and one above 1 adds a red "heavy" label. Exactly 1 or a negative
                    // value keeps white with no label. In every case the number follows in the
                    // chosen colour.
                    if (_changes[i].critical)
                    {
                        hitColor = new Color(187f / 255f, 36f / 255f, 0f / 255f);
						mHUDText.Add(Locale.Instance.GetString("dlf_amulet_critical"), hitColor, 0.2f);
                    }
                    else if (_changes[i].element_coef == 0)
                    {
                        hitColor = new Color(69f / 255f, 235f / 255f, 69f / 255f);
                    }
                    else if (_changes[i].element_coef > 0 && _changes[i].element_coef < 1)
                    {
                        hitColor = new Color(22f / 255f, 189f / 255f, 225 / 255f);
						mHUDText.Add(Locale.Instance.GetString("dlf_poor_skill_attack"), hitColor, 0.2f);
                    }
                    else if (_changes[i].element_coef > 1)
                    {
                        hitColor = new Color(187f / 255f, 36f / 255f, 0f / 255f);
						mHUDText.Add(Locale.Instance.GetString("dlf_heavy_skill_attack"), hitColor, 0.2f);
                    }
					mHUDText.Add(damage_text, hitColor, 0.2f);

                    break;
            }
        }
    }

    public void Init(Camera battleMainCamera)
    {
        // Both components come from this object and its children; TargetCamera is set before
        // CreateHUDText, which hands it to the follow component.
        mAnimator = GetComponent<Animator>();
        mCurSkinMesh = GetComponentInChildren<SkinnedMeshRenderer>();

        TargetCamera = battleMainCamera;
        CreateHUDText();
    }

    private void OnDestroy()
    {
        // The HUD text lives under HUDRoot rather than under the dragon, so it must be destroyed
        // explicitly here.
        TargetCamera = null;
        if (mHUDText != null)
            Destroy(mHUDText.gameObject);

        StopAllCoroutines();
    }

    private void CreateHUDText()
    {
        // Without a HUD root, no HUD text is created, and ShowChanges, ShowDamageBlock and
        // ShowAmuletHeal show no text.
        if (HUDRoot.go == null)
            return;

        // Create the floating text instance
        GameObject textObj = NGUITools.AddChild(HUDRoot.go, mHUDTextPrefab);
        mHUDText = textObj.GetComponentInChildren<HUDText>();

        // Next, set up the object so that it will follow our dragon around
        UIFollowTarget targ = textObj.AddComponent<UIFollowTarget>();
        targ.target = mHUDTextPivot.transform;

        // The follow component gets the battle camera only in the Battle scene.
        if (Locator.Updater.CurrentScene == GameScene.Battle)
            targ.gameCamera = TargetCamera;
    }

    void Update()
    {
        if (mCurSkinMesh != null)
        {                    
            // Every frame, the texture scale on the skinned mesh's material is forced back to 1,1
            // and its offset back to 0,0.
            mCurSkinMesh.material.mainTextureScale = new Vector2(1, 1);
            mCurSkinMesh.material.mainTextureOffset = new Vector2(0, 0);
        }
        
        if (mAnimator && mAnimator.layerCount > 0)
        {
            AnimatorStateInfo animatorState = mAnimator.GetCurrentAnimatorStateInfo(0);
            // For example, PlayAnimation sets AttackIndex to 1; once the animator reaches Attack,
            // both parameters go back to 0 so the transition does not fire again.
            if (animatorState.fullPathHash == HashAttack || animatorState.fullPathHash == HashGetHit)
            {
                mAnimator.SetInteger(DLFDragonController.AnimationNameAttack, 0);
                mAnimator.SetInteger(DLFDragonController.AnimationNameDamageTaken, 0);
            }
        }
    }

    public virtual void PlayAnimation(string _name)
    {
        // An empty name or a missing Animator, as before Init, is ignored.
        if (!string.IsNullOrEmpty(_name) && mAnimator != null)
            mAnimator.SetInteger(_name, 1);
    }

    public void SetArmor(string _armorSet)
    {
        WearDragonHelper.UpdateArmor(gameObject, _armorSet);
    }

    public void ShowDamageBlock()
    {
        // The block effect is spawned at the Center spawn point with no rotation, whether or not
        // HUD text exists; only the label depends on mHUDText.
        var prefab = ResourceStorage.Instance.Get<GameObject>(BlockDamageFXPrefabName);
        var pivot = GetFXPoint(DLFSkillDefiition.SpawnPointNames.Center);
        Instantiator.Instance.InstantiateAtRoot(prefab, pivot.position, Quaternion.identity);

		if (mHUDText != null)
			mHUDText.Add(Locale.Get("dlf_amulet_block"), Color.white, 0.2f);
    }

	public void ShowAmuletHeal(string _name, int _healAmount)
	{
		// The localized heal text receives the name and heal amount as format arguments and is
		// shown in green.
		if (mHUDText != null)
			mHUDText.Add(Locale.Get("dlf_amulet_heal", _name, _healAmount), Color.green, 0.2f);
	}
}
