using UnityEngine;

public class LevelManager : MonoBehaviour {

	public static int LevelIndex;
	public GameObject[] levels;

	public int LevelNo;
	// Use this for initialization
	void Start () {
		// The static index persists across scene loads; zero or below falls back to level 1.
		if(LevelIndex <= 0)
		{
			LevelIndex = 1;
		}
		for(int i =0 ; i<levels.Length ; i++)
		{
			levels[i].SetActive(false);
		}

		// LevelIndex is 1-based and must not exceed levels.Length.
		levels[LevelIndex - 1].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
