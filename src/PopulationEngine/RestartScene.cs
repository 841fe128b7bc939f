using UnityEngine;

namespace PopulationEngine{
	public class RestartScene : MonoBehaviour {
		
		// Use this for initialization
		void Start () 
		{
			
		}
		
		// Update is called once per frame
		void Update () 
		{
			
		}

		/// <summary>
		/// Reloads the current scene by index, which resets every object in it.
		/// </summary>
		public void Restart()
		{
			Application.LoadLevel(Application.loadedLevel);
		}

		
		
	}
}
