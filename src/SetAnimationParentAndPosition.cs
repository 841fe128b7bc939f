/*
 * Moves an object to a target transform and can set an animator flag, either when called directly
 * or when a matching collider enters this trigger.
 */
using UnityEngine;

public class SetAnimationParentAndPosition : MonoBehaviour {

	
    public bool                    setAnimation = true;
	public GameObject              objectToAnimate;
	public Transform               newPosition;
	public string                  animationString;
	public bool                    EnableAnimation;
	public Animator                animator;
	public bool                    checkTrigger;
    public bool                    enableFadeImage;
    public string                  triggerObjName;
	
	void OnTriggerEnter (Collider other)
	{
		// Fires only with checkTrigger on and when the entering object's name contains
		// triggerObjName; it then also enables the WEIGHT module.
		if(checkTrigger &&  other.gameObject.name.Contains(triggerObjName))
		{
            if(enableFadeImage)
			SchoolDoctorGameManager.instance.fadeImage.SetActive(true);
			UpdatePositionAndAnimation();
            ModulesManager.instance.EnableModule(Modules.WEIGHT);
        }
    }
	public void UpdatePositionAndAnimation()
	{
        if(setAnimation)
		animator.SetBool(animationString, EnableAnimation);
		// Reparenting before copying the pose keeps the object following newPosition afterwards.
		objectToAnimate.transform.parent = newPosition;
		ResetPosition();
	}
	void ResetPosition()
	{
		objectToAnimate.transform.position = newPosition.position;
		objectToAnimate.transform.rotation = newPosition.rotation;
	}
}
