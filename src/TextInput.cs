using UnityEngine;
using UnityEngine.UI;

public class TextInput : MonoBehaviour {

	public Text Reference;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable()
	{
		// Copies Reference's text on each enable; later changes to it are not followed.
		GetComponent<Text> ().text = Reference.text;
	}
}
