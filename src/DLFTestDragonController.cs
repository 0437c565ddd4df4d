/*
 * Test dragon that initialises itself with the main camera on its first animation request.
 */
using UnityEngine;

public class DLFTestDragonController : DLFDragonController
{
    public override void PlayAnimation(string _name)
    {
        if (mAnimator == null)
            Init(Camera.main);

        base.PlayAnimation(_name);
    }
}
