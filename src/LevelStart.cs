/*
 * Applies a serialized on/off list once at Start. It activates every object in On and deactivates
 * every object in Off, then raises StartEvnt so that listeners wired in the inspector run after
 * the scene is set.
 */
using UnityEngine;
using UnityEngine.Events;

public class LevelStart : MonoBehaviour {
	[System.Serializable]
	public class ThingsOnOff {
		public GameObject[] On;
		public GameObject[] Off;
	}
	public UnityEvent StartEvnt;
	public ThingstoOnOff _ThingstoOnOff;
	private GameObject[] On;
	private GameObject[] Off;
    void Start()
    {
		StartEvnt.AddListener (Temp);
		On = _ThingstoOnOff.On;
		Off = _ThingstoOnOff.Off;
		for (int i = 0; i < On.Length; i++) {
			On [i].SetActive (true);

		}
		for (int j = 0; j < Off.Length; j++) {
			Off [j].SetActive (false);
		}
		StartEvnt.Invoke ();
    }
	void Temp()
	{

	}

    // Update is called once per frame
    void Update () {
	
	}
}
