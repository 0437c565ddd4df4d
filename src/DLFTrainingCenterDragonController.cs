/*
 * Plays skill actions on a training-center dragon by setting animator integers and spawning effect
 * prefabs at named spawn points. PlaySkillAction sets the animator integer named by the action,
 * instantiates its effect if there is one, and reports completion either through the effect's over
 * event or through the WaitForAnimation coroutine that polls the animator. Update resets the
 * attack and damage indices once either state is entered, which lets that polling end when the
 * action's parameter is one of them. OnDestroy stops pending coroutines so their callbacks cannot
 * run afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DLFSkillActionsDefinition;
using DLFUtils;

/*
dragon control in Traning Center
*/
public class DLFTrainingCenterDragonController : MonoBehaviour
{

	/// <summary>
	/// Each pair links a spawn point type to a transform; GetFXPoint uses the first pair whose type
	/// matches.
	/// </summary>
	[SerializeField]
	private List<DLFDragonController.FXPointPair> mFXSpawnPoints;

	private Animator mAnimator;
	public readonly int HashAttack = Animator.StringToHash("Base Layer.Attack");
	public readonly int HashGetHit = Animator.StringToHash("Base Layer.DamageTaken");
	public readonly int HashIdle = Animator.StringToHash("Base Layer.Idle");

	public List<DLFDragonController.FXPointPair> Points
	{
		get { return mFXSpawnPoints; }
		set { mFXSpawnPoints = value; }
	}



	private void Awake()
	{
		mAnimator = GetComponent<Animator>();
	}

	// Update is called once per frame
	private void Update()
	{
		// clear animator flag if state have been changed
		if (mAnimator && mAnimator.layerCount > 0)
		{
			AnimatorStateInfo state = mAnimator.GetCurrentAnimatorStateInfo(0);
			// The indices are cleared only after the state is entered, so the transition has
			// already been taken.
			if (state.nameHash == HashAttack || state.nameHash == HashGetHit)
			{
				mAnimator.SetInteger("AttackIndex", 0);
				mAnimator.SetInteger("DamageTakenIndex", 0);
			}
		}
	}

	/// <summary>
	/// play skill action on the training dragon
	/// </summary>
	public void PlaySkillAction(DLFSkillAction _skillAction, System.Action _callBack, Camera _trainingCamera, bool _delayForCallback)
	{
		if (mAnimator == null || gameObject == null)
			return;

		if (!string.IsNullOrEmpty(_skillAction.DragonAnimName))
		{
			// Value 1 triggers the animation; Update sets the attack and damage indices back to 0.
			mAnimator.SetInteger(_skillAction.DragonAnimName, 1);
		}

		// play effect by _skillAction
		if (!string.IsNullOrEmpty(_skillAction.FXName))
		{
			DLFBattleFXBase fx = null;

			GameObject fxGo = ResourceStorage.Instance.Get<GameObject>(_skillAction.FXName);
			if (fxGo != null)
			{
				GameObject instance = Instantiate(fxGo) as GameObject;

				DLFUtility.SetGOParent(
					GetFXPoint(_skillAction.FXSpawnPointName),
					instance.transform,
					DLFUtility.EResetTransformFlags.LOCAL_POSITION | DLFUtility.EResetTransformFlags.LOCAL_ROTATION);

				fx = instance.GetComponent<DLFBattleFXBase>();
			}

			// timer wait if no FX 
			if (fx == null)
			{
				// An effect with no DLFBattleFXBase component cannot raise an over event, so
				// completion is detected by polling the animator instead.
				StartCoroutine(WaitForAnimation(mAnimator, _skillAction.DragonAnimName, _callBack, _delayForCallback));
			}
			else
			{
				fx.Init(TargetTypes.Self, _trainingCamera, gameObject);
				// register callback
				fx.mFXOverEvent += _callBack;
			}
		}
		else
		{
			StartCoroutine(WaitForAnimation(mAnimator, _skillAction.DragonAnimName, _callBack, _delayForCallback));
		}

	}


	public Transform GetFXPointByActionID(string action_id)
	{
		DLFSkillActionsDefinition.DLFSkillAction action = Locator.Def.SkillActionsDefinition.SkillActions[action_id];
		return GetFXPoint(action.FXSpawnPointName);
	}
	/// <summary>
	/// wait for animation over by name
	/// </summary>
	private IEnumerator WaitForAnimation(Animator _animator, string _name, System.Action _callBack, bool _delayForCallback)
	{
		if (_delayForCallback)
		{
			// Waits five seconds before polling starts.
			yield return new WaitForSeconds(5f);
		}
		else
		{
			yield return 0;
		}
		// Keeps waiting while the action's parameter is still 1 or the dragon is in the damage
		// state.
		while (_animator.GetInteger(_name) == 1 || mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == HashGetHit)
		{
			yield return 0;
		}

		if (_callBack != null)
		{
			_callBack();
		}
	}

	private Transform GetFXPoint(DLFSkillDefiition.SpawnPointNames fXSpawnPointName)
	{
		return mFXSpawnPoints.Find((c) => { return c.mSpawnPointType == fXSpawnPointName; }).mPoint;
	}

	void OnDestroy()
	{
		StopAllCoroutines();
	}
}
