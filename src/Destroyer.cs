using UnityEngine;
using PopulationEngine;


public class Destroyer : MonoBehaviour {

	public GameObject explodeFX;
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Only colliders with NPCEvents react: the effect spawns where the NPC was, then the NPC is
	/// destroyed.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
			
			//get any NPC objects that hit us
			if(other.gameObject.GetComponent<NPCEvents>() != null)
			{

				//instantiate our explode FX
				Instantiate(explodeFX, other.gameObject.transform.position, Quaternion.identity);
				
				
				//destroy our regular NPC game object
				Destroy(other.gameObject);

			}

	}

}
