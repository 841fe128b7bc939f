/*
 * When a collider enters the trigger, takes that object's third child as its own, stops its
 * Animator and plays its sound. It then tweens back to its Awake position over 13 seconds and
 * activates Next after one second.
 */
using UnityEngine;

public class TrayTrigger : MonoBehaviour {
    private Vector3 startpos;
    public GameObject Next;
    void Awake()
    {
        startpos = gameObject.transform.position;
    }
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D Other)
	{
        Other.transform.GetChild(2).transform.parent = gameObject.transform;
        GetComponent<Animator> ().enabled = false;
		if (!GetComponent<AudioSource> ().isPlaying) {
			GetComponent<AudioSource> ().Play ();
		}
        iTween.MoveTo(gameObject, startpos, 13f);
        Invoke("NewTray",1f);
    }
    void NewTray()
    {
        Next.SetActive(true);
    }
}
