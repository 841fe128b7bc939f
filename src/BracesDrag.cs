/*
 * Lets a UI brace be dragged by pointer events and snaps it onto a tagged target.
 * OnCollisionEnter2D records the target. Once the two colliders' bounds overlap, Update centres
 * and parents the brace on it, switches off dragging, both colliders and this script, and plays
 * the sound. Ending a drag starts ToolController's rotation reset and stops the sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public class BracesDrag : MonoBehaviour {
	/// <summary>
	/// Holds whichever instance ran Awake last; each Awake overwrites it.
	/// </summary>
	public static BracesDrag instant;
	RectTransform rect;
	ToolController script;
	public string OtherTag;
	public GameObject Prticl,Pointer;
	GameObject ColliderOBj;

	public void Awake()
	{
		instant = this;
		rect = GetComponent<RectTransform>();
	}

	void Start()
	{
		script = gameObject.GetComponent<ToolController>();
	}

	void Update()
	{
		if (ColliderOBj == null) {
			return;	
		}

		// The snap is decided by bounds overlap and is re-checked every frame until it succeeds.
		if(gameObject.GetComponent<Collider2D>().bounds.Intersects(ColliderOBj.GetComponent<Collider2D>().bounds))
		{
			gameObject.transform.position = ColliderOBj.GetComponent<Collider2D>().bounds.center;
			gameObject.GetComponent<Collider2D>().enabled= false;
		        gameObject.GetComponent<EventTrigger>().enabled = false;
		        gameObject.transform.parent = ColliderOBj.transform;
		        ColliderOBj.GetComponent<Collider2D>().enabled = false;
		        // Disabling this script stops Update, so the snap and its sound happen only once.
		        gameObject.GetComponent<BracesDrag>().enabled = false;
			if(!GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Play();
			}
		}
	}

	public void OnUIDrag(BaseEventData eventData)
    {
        PointerEventData ped = eventData as PointerEventData;
        if (ped == null)
            return;
		Pointer.SetActive(false);
        Vector3 pos = rect.position;

        // Adds the pointer's movement since the last event, so the brace follows the pointer.
        pos.x += ped.delta.x;
        pos.y += ped.delta.y;

        rect.position = pos;
    }

	public void OnUIEndDrag(BaseEventData eventData)
	{
		PointerEventData ped = eventData as PointerEventData;
		if (ped == null)
			return;

		StartCoroutine(script.ReseRotation());
		GetComponent<AudioSource>().Stop();

	}

	void OnCollisionEnter2D(Collision2D other) 
	{
		// Only objects with the configured tag count; a later matching collision replaces the
		// stored target.
		if (other.gameObject.tag == OtherTag) {
			Debug.Log ("Bracess On Point");
			ColliderOBj = other.gameObject;
		}
	}
}
