/*
 * Makes a UI tool draggable and applies its effect to the tagged object it touches. OnUIDrag and
 * OnUIEndDrag move the RectTransform by the pointer delta, enlarge the parent while the tool is
 * held and restore its scale on release. They also flip the static PointerCheck.ischek and
 * nextTool.toothbrush flags, so step checks run only between drags. Contact with an OtherTag
 * object stores it in ColliderObj, and each frame Update applies the effects of the mode flags
 * that are set while the bounds overlap.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class ToolDrage : MonoBehaviour {
	/// <summary>
	/// Refers to the instance that ran Awake last, so with several tools in a scene it points at
	/// only one of them.
	/// </summary>
	public static ToolDrage instant;
	private RectTransform rect;
	private ToolController script;
	/// <summary>
	/// upScale is the scale while held; downScale is the parent's resting scale that is restored on
	/// release.
	/// </summary>
	private Vector3 upScale;
	private Vector3 downScale;
	public string OtherTag;
	public GameObject Particl;
	public GameObject Pointer;
	public bool YellowTeeth;
	public bool WaterTool;
	public bool PlaqueTool;
	public bool DrillTool;
	public bool Plass;
	public bool Filling;
	public GameObject ColliderObj;
	public GameObject newTeeth;
	public GameObject Tray;
	public GameObject[] TeethColiders;
	bool teethColidersOff;

	//! This Function Works on Awake
	public void Awake()
	{
		instant = this;
		rect = GetComponent<RectTransform> ();
	}

	//! This Function Works on Start
	private void Start ()
	{
		script = gameObject.GetComponent<ToolController> ();
		// Read before any drag enlarges the parent, so it records the resting scale that
		// OnUIEndDrag restores.
		downScale = gameObject.transform.parent.GetComponent<RectTransform> ().localScale;
		upScale = Vector3.one;


	}

	//! When Using user Drage the tool on Player end 
	public void OnUIDrag(BaseEventData eventData)
	{
		PointerEventData pointer = eventData as PointerEventData;
		// Only pointer events carry a delta, so any other event data is ignored.
		if (pointer == null)
			return;
		// Plass tools switch TeethColiders off for the drag and back on at release, even once a
		// grab has cleared Plass.
		if (Plass) {
			teethColidersOff = true;
			for (int i = 0; i < TeethColiders.Length; i++) {
				TeethColiders [i].GetComponent<Collider2D> ().enabled = false;
			}
		}
		gameObject.transform.parent.transform.GetComponent<RectTransform> ().localScale = upScale;
		Pointer.SetActive (false);
		if (DrillTool) {
			if (!GetComponent<AudioSource> ().isPlaying) {
				GetComponent<AudioSource> ().Play ();
			}
		}
		// Cleared on every drag frame so that PointerCheck cannot advance while the tool is held;
		// OnUIEndDrag sets it again.
		PointerCheck.ischek = false;
		nextTool.toothbrush = false;
		Vector3 position = rect.position;
		// Adds the pointer's screen delta directly to the position; for example, a delta of (4,
		// -2) shifts x by 4 and y by -2.
		position.x += pointer.delta.x;
		position.y += pointer.delta.y;
		rect.position = position;
	}

	//! When Using user Release the tool on Player end 
	public void OnUIEndDrag(BaseEventData eventData)
	{
		PointerEventData pointer = eventData as PointerEventData;
		if (pointer == null)
			return;
		// ReseRotation runs as a coroutine on the ToolController fetched in Start.
		StartCoroutine (script.ReseRotation ());
		GetComponent<Animator> ().enabled = false;
		GetComponent<AudioSource> ().Stop ();
		// Re-enables only the colliders that this tool switched off during the drag, so a tool
		// that never had Plass leaves TeethColiders alone.
		if (teethColidersOff) {
			teethColidersOff = false;
			for (int i = 0; i < TeethColiders.Length; i++) {
				TeethColiders [i].GetComponent<Collider2D> ().enabled = true;
			}
		}
		gameObject.transform.parent.transform.GetComponent<RectTransform> ().localScale = downScale;
		PointerCheck.ischek = true;
		nextTool.toothbrush = true;
		
	}
	void Update()
	{
		// Nothing has been touched yet, or the target was destroyed (Unity's == null is true for
		// destroyed objects), so there is nothing to act on.
		if (ColliderObj == null) {
			return;
		}
		//!YelloTeeth Functionalty
		if (gameObject.GetComponent<Collider2D> ().bounds.Intersects (ColliderObj.GetComponent<Collider2D> ().bounds) && YellowTeeth) {
			// YellowTeeth lowers the first child's alpha by 1 per second of overlap, so full
			// opacity clears in about one second, and it spawns a particle every frame.
			Color color = ColliderObj.transform.GetChild (0).transform.GetComponent<Image> ().color;
			// Keeps the particle prefab's own z, so the spawn takes only x and y from the target's
			// bounds.
			Vector3 particlePos = new Vector3 (ColliderObj.GetComponent<Collider2D> ().bounds.center.x, ColliderObj.GetComponent<Collider2D> ().bounds.center.y, Particl.transform.position.z);
			Instantiate (Particl, particlePos, Quaternion.identity);
			color.a -= Time.deltaTime;
			ColliderObj.transform.GetChild (0).transform.GetComponent<Image> ().color = color;
			Debug.Log ("i am in Update");

			if (!GetComponent<AudioSource> ().isPlaying) {
				GetComponent<AudioSource> ().Play ();
			}

		}

		//!PlaqueTool Functionalty
		if (gameObject.GetComponent<Collider2D> ().bounds.Intersects (ColliderObj.GetComponent<Collider2D> ().bounds) && PlaqueTool) {
			// PlaqueTool destroys the target on first overlap; Destroy takes effect after the
			// frame, so the later checks in this frame still see ColliderObj.
			Instantiate (Particl, ColliderObj.GetComponent<Collider2D> ().bounds.center, Quaternion.identity);
			GetComponent<Animator> ().enabled = true;
			_Distroy ();
			if (!GetComponent<AudioSource> ().isPlaying) {
				GetComponent<AudioSource> ().Play ();
			}
		}

		//! Filling Tool Functionalty
		if (gameObject.GetComponent<Collider2D> ().bounds.Intersects (ColliderObj.GetComponent<Collider2D> ().bounds) && Filling) {
			// Filling acts like PlaqueTool but spawns the particle at the prefab's z.
			Vector3 particlePos = new Vector3 (ColliderObj.GetComponent<Collider2D> ().bounds.center.x, ColliderObj.GetComponent<Collider2D> ().bounds.center.y, Particl.transform.position.z);
			Instantiate (Particl, particlePos, Quaternion.identity);
			GetComponent<Animator> ().enabled = true;
			_Distroy ();
			if (!GetComponent<AudioSource> ().isPlaying) {
				GetComponent<AudioSource> ().Play ();
			}
		}
		//!DrillTool Functionalty 
		if (gameObject.GetComponent<Collider2D> ().bounds.Intersects (ColliderObj.GetComponent<Collider2D> ().bounds) && DrillTool) {
			Instantiate (Particl, ColliderObj.GetComponent<Collider2D> ().bounds.center, Quaternion.identity);
			Color color = ColliderObj.GetComponent<Image> ().color;
			// Drill fades ColliderObj's own Image at twice the YellowTeeth rate, from full alpha
			// to zero in about half a second, without destroying it.
			color.a -= Time.deltaTime * 2;
			ColliderObj.GetComponent<Image> ().color = color;
			GetComponent<Animator> ().enabled = true;
		}

		//! Plass Tool Functionalty 
		if (gameObject.GetComponent<Collider2D> ().bounds.Intersects (ColliderObj.GetComponent<Collider2D> ().bounds) && Plass) {
			// Plass picks up the target: it becomes a child of the tool, its collider is disabled,
			// and Plass is cleared so that the grab happens once.
			Tray.SetActive (true);
			ColliderObj.transform.parent = gameObject.transform;
			ColliderObj.GetComponent<Collider2D> ().enabled = false;
			Plass = false;

			if (!GetComponent<AudioSource> ().isPlaying) {
				GetComponent<AudioSource> ().Play ();
			}
		}
		//!Water Tool Functionalty 

		if (gameObject.GetComponent<Collider2D> ().bounds.Intersects (ColliderObj.GetComponent<Collider2D> ().bounds) && WaterTool) {
			// Water only spawns particles and plays its sound; it changes nothing on the target.
			Instantiate (Particl, ColliderObj.GetComponent<Collider2D> ().bounds.center, Quaternion.identity);
			GetComponent<Animator> ().enabled = true;
			if (!GetComponent<AudioSource> ().isPlaying) {
				GetComponent<AudioSource> ().Play ();
			}
		}
	}


	void OnCollisionEnter2D(Collision2D other)
	{

		Collider2D Item = other.collider;
		// Records the tagged object that a solid collision hits as the target for Update.
		if (other.gameObject.tag == OtherTag) {
			Vector3 contact = other.contacts[0].point;
			Vector3 center = Item.bounds.center;
			Vector3 particlePos = new Vector3 (center.x, center.y, Particl.transform.position.z);
			ColliderObj = other.gameObject;
		}



	}
	void OnTriggerStay2D (Collider2D other)
	{
		if (other.gameObject .tag == OtherTag) {
			// Refreshes the target on every physics step while a tagged trigger stays inside, so
			// the latest overlapping object wins, and starts the Animator.
			ColliderObj = other.gameObject;
			GetComponent<Animator> ().enabled = true;
		}
	




	}
	/// <summary>
	/// Removes the current target and starts the tool's Animator; the PlaqueTool and Filling
	/// branches call it.
	/// </summary>
	public void _Distroy()
	{
		Destroy (ColliderObj);
		GetComponent<Animator> ().enabled = true;
	}



}
