/*
 * When lE is set, pins both hands of the humanoid to the positions and rotations of two target
 * transforms during Unity's IK pass.
 */
using UnityEngine;

public class CustomAnimatorIK : MonoBehaviour
{
    public Transform rightHandPosition;
    public Transform leftHandPosition;
    private Animator anim;
    public bool lE;
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Unity calls this only for Animator layers with IK Pass enabled. With lE false, nothing is
    /// set and the hands follow the animation.
    /// </summary>
    void OnAnimatorIK()
    {
        if (lE)
        {
            // Weight 1 lets the targets fully override the animated pose, so both targets must be
            // assigned while lE is true.
            anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
            anim.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
            anim.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
            anim.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
            anim.SetIKPosition(AvatarIKGoal.LeftHand, leftHandPosition.position);
            anim.SetIKPosition(AvatarIKGoal.RightHand, rightHandPosition.position);
            anim.SetIKRotation(AvatarIKGoal.LeftHand, leftHandPosition.rotation);
            anim.SetIKRotation(AvatarIKGoal.RightHand, rightHandPosition.rotation);
        }
    }

}
