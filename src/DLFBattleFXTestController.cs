/*
 * Battle FX controller for test scenes that plays effects directly on assigned test dragons
 * instead of live battle dragons. PlayAttack plays an optional sound loaded by name, then triggers
 * the attacker's attack animation. PlayDamageTaken triggers the damage animation on the second
 * dragon. Camera clips go to the main camera when no attacker is set, otherwise to the attacker's
 * camera, and otherwise to the camera cached in Awake.
 */
using UnityEngine;

public class DLFBattleFXTestController : DLFBattleFXController
{
    [SerializeField] private DLFTestDragonController mTestAttackerDragonController;
    [SerializeField] private DLFTestDragonController mTestDamageTakenDragonController;

    protected void Awake()
    {
        // Caches the main camera in _camera; StartPlayCameraAnimation falls back to it when the
        // attacker has no TargetCamera.
        _camera = Camera.main;
    }

    protected override void PlayAttack()
    {
        if (!string.IsNullOrEmpty(mSoundClipName))
        {
            // The clip is looked up under the "Sounds/" folder of Resources; if no clip is found,
            // no sound plays, but the attack animation below still runs.
            var snd_clip = Resources.Load<AudioClip>("Sounds/" + mSoundClipName);
            if (snd_clip != null)
            {
                // A new GameObject named after the clip hosts the AudioSource that plays it once.
                var pl = new GameObject(snd_clip.name).AddComponent<AudioSource>();

                pl.PlayOneShot(snd_clip);
            }
        }

        if (mTestAttackerDragonController != null)
            mTestAttackerDragonController.PlayAnimation(DLFDragonController.AnimationNameAttack);
    }

    protected override void PlayDamageTaken()
    {
        if (mTestDamageTakenDragonController != null)
            mTestDamageTakenDragonController.PlayAnimation(DLFDragonController.AnimationNameDamageTaken);
    }

    protected override void StartPlayCameraAnimation(AnimationClip clip)
    {
        if (mTestAttackerDragonController == null && clip != null)
        {
            // The clip is registered under its own name only if that Animation has no clip of that
            // name, so repeated plays reuse the first registration; Play then selects it by name.
            if (Camera.main.GetComponent<Animation>().GetClip(clip.name) == null)
                Camera.main.GetComponent<Animation>().AddClip(clip, clip.name);

            Camera.main.GetComponent<Animation>().Play(clip.name);
        }
        else if (mTestAttackerDragonController.TargetCamera != null)
        {
            if (mTestAttackerDragonController.TargetCamera.GetComponent<Animation>().GetClip(clip.name) == null)
                mTestAttackerDragonController.TargetCamera.GetComponent<Animation>().AddClip(clip, clip.name);

            mTestAttackerDragonController.TargetCamera.GetComponent<Animation>().Play(clip.name);
        }
        else if (_camera != null && _camera.GetComponent<Animation>() != null)
        {
            if (_camera.GetComponent<Animation>().GetClip(clip.name) == null)
                _camera.GetComponent<Animation>().AddClip(clip, clip.name);

            _camera.GetComponent<Animation>().Play(clip.name);
        }
    }
}
