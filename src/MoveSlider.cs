/*
 * Lets the player steer the X-ray slider with hold buttons. In FixedUpdate it casts rays from two
 * corners to check whether both land on the named target. Corner two also sets the trigger's
 * colour and plays a one-shot alignment sound. Once both corners have counted as hit for 3
 * seconds, EnableXRayModule swaps the object arrays, starts the full-body X-ray module and
 * disables this component.
 */
using UnityEngine;

public class MoveSlider : MonoBehaviour {
	public Color machineAdjustedColor;
	public Color machineExitColor;
	public float rayCastDistance = 5f;
	[Header ("RayCast")]
	public string rayCastObjectName;
	public Transform rayCastPoint1;
	public Transform rayCastPoint2;
	public GameObject sliderTrigger;
	public GameObject controlButtons;
	public float moveSpeed = 5f;
	public float minX;
	public float maxX;
	public float minZ;
	public float maxZ;
	bool movingLeft;
	bool movingRight;
	bool movingUp;
	bool movingDown;
	RaycastHit hit;
	bool corner1hitted;
	bool corner2hitted;
	bool bothCornerHit;
	bool canCastRay;
	public GameObject[] objectsToEnable;
	public GameObject[] objectsToDisable;
	public AudioClip machineTriggeredSound;
	/// <summary>
	/// Re-armed only when ray two hits a different object, so the sound plays once for each
	/// alignment.
	/// </summary>
	bool canPlayMachineTriggerSound;
	void Awake ()
	{
		Initialize ();
	}
	void Initialize ()
	{
		canPlayMachineTriggerSound = true;
		canCastRay = true;
		corner1hitted = false;
		corner2hitted = false;
		bothCornerHit = false;
	}
	void Update ()
	{
		Move ();
	}
	void FixedUpdate ()
	{
		CheckTriggerThroughRayCast ();
	}

	void Move ()
	{
		// Only one direction moves per frame, checked in the order left, right, up, down.
		// Translate uses local axes, so left and right move along local up, and up and down move
		// along local right.
		if (movingLeft) {
			transform.Translate (Vector3.up * -moveSpeed * Time.deltaTime);
		} else if (movingRight) {
			transform.Translate (Vector3.up * moveSpeed * Time.deltaTime);
		}else if (movingUp) {
			transform.Translate (Vector3.right * moveSpeed * Time.deltaTime);
		} else if (movingDown) {
			transform.Translate (Vector3.right * -moveSpeed * Time.deltaTime);
		}
		Vector3 temp = transform.localPosition;
		// Only x is clamped: with minX 0 and maxX 3, a local x of -0.1 becomes 0.
		temp.x = Mathf.Clamp (transform.localPosition.x, minX, maxX);
		transform.localPosition = temp;
	}

	void CheckTriggerThroughRayCast ()
	{
		if (canCastRay) {
			// A ray that hits nothing within rayCastDistance keeps the previous corner state.
			if (Physics.Raycast (rayCastPoint1.position, rayCastPoint1.forward, out hit, rayCastDistance)) {
				print (hit.collider.gameObject.name);
				// Contains is case-sensitive; any collider whose name includes rayCastObjectName
				// counts.
				if (hit.collider.gameObject.name.Contains (rayCastObjectName)) {
					corner1hitted = true;
				} else {
					corner1hitted = false;
				}
			}
			if (Physics.Raycast (rayCastPoint2.position, rayCastPoint2.forward, out hit, rayCastDistance)) {
				print (hit.collider.gameObject.name);
				if (hit.collider.gameObject.name.Contains (rayCastObjectName)) {
					if (canPlayMachineTriggerSound) {
						SoundManager.instance.PlaySingle (machineTriggeredSound);
						canPlayMachineTriggerSound = false;
					}
					sliderTrigger.GetComponent<Renderer> ().material.color = machineAdjustedColor;
					corner2hitted = true;
				} else {
					sliderTrigger.GetComponent<Renderer> ().material.color = machineExitColor;
					corner2hitted = false;
					canPlayMachineTriggerSound = true;
				}
			}
			if (corner1hitted && corner2hitted) {
				bothCornerHit = true;
				// Invoke is queued again every physics step while both corners hit;
				// EnableXRayModule runs 3 seconds after the first while alignment holds, and
				// cancels the rest.
				Invoke ("EnableXRayModule", 3f);
			} else {
				// CancelInvoke with no name drops every pending EnableXRayModule call, so the 3
				// second wait starts over at the next alignment.
				CancelInvoke ();
				bothCornerHit = false;
			}
		}
	}

	public void MoveLeft (bool isLeft)
	{
		movingLeft = isLeft;
	}

	public void MoveRight (bool isRght)
	{
		movingRight = isRght;
	}

	public void MoveUp (bool isUp)
	{
		movingUp = isUp;
	}

	public void MoveDown (bool isDown)
	{
		movingDown = isDown;
	}

	void EnableXRayModule ()
	{
		ObjectManager.EnableObjects (objectsToEnable, true);
		ObjectManager.EnableObjects (objectsToDisable, false);
		ModulesManager.instance.EnableModule (Modules.FULLBODYXRAY);
		canCastRay = false;
		// The invokes queued after the first are cancelled, and disabling the component stops
		// Update and FixedUpdate, so the module starts only once.
		CancelInvoke ();
		enabled = false;
	}
}
