using UnityEngine;

public class OnEnableItween : MonoBehaviour {

	public Vector3 SetPos;
	// Use this for initialization
	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable()
	{
		// Each enable starts a one-second iTween move to SetPos.
		iTween.MoveTo (gameObject, SetPos, 1);
	}
}
