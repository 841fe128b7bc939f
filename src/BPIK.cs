/*
 * Drives Animator inverse kinematics so the character's hands follow two scene transforms. On each
 * IK pass, OnAnimatorIK pins a hand to its target at full weight while that hand's flag is set.
 * Otherwise it clears the weights. Ischeck sets both flags together, and the Animator is fetched
 * once in Start.
 */
using UnityEngine;

[RequireComponent (typeof(Animator))]
public class BPIK : MonoBehaviour 
{

	//our hand transforms
	[SerializeField] private Transform leftHand;
	
	
	[SerializeField] private Transform rightHand;

	/// <summary>
	/// Right-hand IK switch, set directly in the inspector or through Ischeck.
	/// </summary>
	public bool onOkR;
	public bool onOkL;

    private Animator m_Animator;


    void Start()
    {
        // assign component references
        m_Animator = GetComponent<Animator>();
        
        

    }


    void Update()
    {


    }

	//main entry point for setting our weights
	void OnAnimatorIK()
	{
		//for the right hand
		if (onOkR) {
			
			// A weight of 1 lets the IK goal fully override the animated hand pose.
			m_Animator.SetIKPositionWeight (AvatarIKGoal.RightHand, 1);
			
			m_Animator.SetIKRotationWeight (AvatarIKGoal.RightHand, 1);
			
			m_Animator.SetIKPosition (AvatarIKGoal.RightHand, rightHand.transform.position);
			
			m_Animator.SetIKRotation (AvatarIKGoal.RightHand, rightHand.transform.rotation);
		} else {
			
			// Clears the weights for both hands; the left-hand block below runs afterwards and can
			// raise the left hand back to 1.
			m_Animator.SetIKPositionWeight (AvatarIKGoal.LeftHand, 0);
			m_Animator.SetIKPositionWeight (AvatarIKGoal.RightHand, 0);
			m_Animator.SetIKRotationWeight (AvatarIKGoal.RightHand, 0);
			m_Animator.SetIKRotationWeight (AvatarIKGoal.LeftHand, 0);
		}
		//for the left hand
		if (onOkL) {
			
			m_Animator.SetIKPositionWeight (AvatarIKGoal.LeftHand, 1);
			
			m_Animator.SetIKRotationWeight (AvatarIKGoal.LeftHand, 1);
			
			m_Animator.SetIKPosition (AvatarIKGoal.LeftHand, 
   		 leftHand.transform.position);
			
			m_Animator.SetIKRotation (AvatarIKGoal.LeftHand, leftHand.transform.rotation);
		} else {
			
			m_Animator.SetIKPositionWeight (AvatarIKGoal.LeftHand, 0);
			m_Animator.SetIKPositionWeight (AvatarIKGoal.RightHand, 0);
			m_Animator.SetIKRotationWeight (AvatarIKGoal.RightHand, 0);
			m_Animator.SetIKRotationWeight (AvatarIKGoal.LeftHand, 0);
		}


	}

	/// <summary>
	/// Turns both hands' IK on or off together; the change takes effect on the next IK pass.
	/// </summary>
	public void Ischeck(bool check)
	{
		onOkL=check;
		onOkR = check;
	}
}
