using UnityEngine;

public class LevelLock : MonoBehaviour {

	public GameObject[] Locked;
	// Use this for initialization
	void Start () 
	{
		// On first run, only level 1 counts as reached.
		if( !PlayerPrefs.HasKey("Level"))
		{
			PlayerPrefs.SetInt("Level" , 1);
		}

		// A stored Level of n hides the first n locks, so Locked needs at least n entries.
		for(int i=0 ; i  < PlayerPrefs.GetInt("Level");i++ )
		{
			Locked[i].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
