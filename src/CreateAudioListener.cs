/*
 * At start, creates a new object carrying an AudioListener, parents it to parent and places it at
 * parent's position.
 */
using UnityEngine;

public class CreateAudioListener : MonoBehaviour {

    public Transform parent;
	void Start () 
    {
        GameObject       obj  = new GameObject();
        obj.AddComponent<AudioListener>();
        obj.transform.parent  = parent;
        obj.transform.position  = parent.position;
    }
	
}
