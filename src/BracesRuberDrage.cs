/*
 * Handles a rubber piece that is dragged with pointer events. A collision with an OtherTag object
 * records it as the target. Update then snaps the piece to the centre of the target's bounds,
 * parents it, levels its z rotation, and disables dragging, both colliders and the script itself.
 * Ending a drag starts the rotation reset on the ToolController of the same object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public class BracesRuberDrage : MonoBehaviour {

	public static BracesRuberDrage instant;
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

		// The snap runs once: the script then disables itself, as both colliders are off.
		if(gameObject.GetComponent<Collider2D>().bounds.Intersects(ColliderOBj.GetComponent<Collider2D>().bounds))
		{
			gameObject.transform.position = ColliderOBj.GetComponent<Collider2D>().bounds.center;
			gameObject.GetComponent<Collider2D>().enabled= false;
		    gameObject.GetComponent<EventTrigger>().enabled = false;

		    // Parenting comes before the rotation change, so the piece moves with the target from
		    // then on.
		    gameObject.transform.parent = ColliderOBj.transform;

		    ColliderOBj.GetComponent<Collider2D>().enabled = false;	
		    // Sets z rotation to zero while keeping x and y, so the rubber sits level on the
		    // target.
		    gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,gameObject.transform.eulerAngles.y,0);
		    enabled = false;
		}
	}

	void StopMusic()
	{
	}

	public void OnUIDrag(BaseEventData eventData)
    {
        PointerEventData ped = eventData as PointerEventData;
        if (ped == null)
            return;
		Pointer.SetActive(false);
        Vector3 pos = rect.position;

        // Moves the piece by the pointer's movement since the previous drag event.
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
	}
	
	void OnCollisionEnter2D(Collision2D other) 
	{
		// Only the configured tag is accepted; a later matching collision overwrites the target.
		if (other.gameObject.tag == OtherTag) {
			Debug.Log ("Bracess On Point");
			ColliderOBj = other.gameObject;
		}
	}
}
