/*
 * Pins both hands of the animated character to two scene objects through inverse kinematics; the
 * Animator is cached in Start and the goals are set on every IK pass.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class DefibNurseIKSetter : MonoBehaviour
{
    public GameObject leftHandPosition;
    public GameObject rightHandPostiion;
    private Animator m_Animator;

    void Start()
    {
        m_Animator = GetComponent<Animator>();
    }

    void OnAnimatorIK()
    {
        // A weight of 1 makes each goal fully override the animated hand pose for position and
        // rotation; lower values would blend the two.
        m_Animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1.0f);
        m_Animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1.0f);

        m_Animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1.0f);
        m_Animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1.0f);

        // The goals are read from the targets on every pass, so moving a target object moves that
        // hand.
        m_Animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandPosition.transform.position);
        m_Animator.SetIKRotation(AvatarIKGoal.LeftHand, leftHandPosition.transform.rotation);

        m_Animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandPostiion.transform.position);
        m_Animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandPostiion.transform.rotation);
    }
}
