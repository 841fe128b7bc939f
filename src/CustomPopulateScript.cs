using UnityEngine;

/// <summary>
/// Pressing and releasing Space regenerates the crowd at once, so populationGen must be assigned.
/// </summary>
public class CustomPopulateScript : MonoBehaviour {
	
	[Header ("Press (SPACE) to generate at runtime")]
	public PopulationEngine.PopulationGenerator populationGen;
	
	// Use this for initialization
	void Start () {
	 
		if(populationGen == null)
		{
			Debug.Log ("Your need to fill in Population Gen slot in CustomPopulateScript!");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyUp (KeyCode.Space))
		{
		    populationGen.StartGeneratingInstant();
		}
	}
}
