// Skill FX player: the attack sound and animation on the attacker, the camera
// clip, then the hit animation on the target.
using System.Collections;
using UnityEngine;

public class DLFBattleFXController : MonoBehaviour
{
    [SerializeField] protected string mSoundClipName;
    [SerializeField] protected AnimationClip mCameraAnimation;
    /// <summary>
    /// Seconds from the attack's start to the target's hit. With the default 0.5, the hit begins
    /// half a second after the attack.
    /// </summary>
    [SerializeField] protected float mDamageTakenDelay = 0.5f;

    protected Camera _camera;
    protected DLFDragonController mAttacker;
    protected DLFDragonController mTarget;

    public void Play(DLFDragonController attacker, DLFDragonController target)
    {
        mAttacker = attacker;
        mTarget = target;
        // The camera is taken from the attacker only when it has one. Otherwise _camera keeps the
        // one from an earlier Play, or stays null.
        if (attacker != null && attacker.TargetCamera != null)
            _camera = attacker.TargetCamera;
        // Each Play starts its own sequence. Both sequences read the fields when they act, so a
        // second Play before the delay ends makes the first sequence hit the newer target.
        StartCoroutine(PlaySequence());
    }

    private IEnumerator PlaySequence()
    {
        PlayAttack();
        if (mCameraAnimation != null)
            StartPlayCameraAnimation(mCameraAnimation);
        yield return new WaitForSeconds(mDamageTakenDelay);
        PlayDamageTaken();
    }

    protected virtual void PlayAttack()
    {
        if (!string.IsNullOrEmpty(mSoundClipName))
            Locator.SoundManager.Play(mSoundClipName, transform);
        if (mAttacker != null)
            mAttacker.PlayAnimation(DLFDragonController.AnimationNameAttack);
    }

    protected virtual void PlayDamageTaken()
    {
        if (mTarget != null)
            mTarget.PlayAnimation(DLFDragonController.AnimationNameDamageTaken);
    }

    /// <summary>The clip is added to the camera's Animation under its name once, then played.</summary>
    protected virtual void StartPlayCameraAnimation(AnimationClip clip)
    {
        // When there is no camera, or the camera has no Animation component, the clip is skipped
        // silently.
        if (_camera == null || _camera.GetComponent<Animation>() == null)
            return;
        Animation animation = _camera.GetComponent<Animation>();
        if (animation.GetClip(clip.name) == null)
            animation.AddClip(clip, clip.name);
        animation.Play(clip.name);
    }
}
