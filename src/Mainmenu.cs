/*
 * Drives the main menu. Escape toggles an exit confirmation panel, and public methods bound to
 * buttons load the level-selection scene, open the Rate or Moregames URL, or quit the application.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Mainmenu : MonoBehaviour {
	public string Rate;
	public string Moregames;

	public GameObject ExitPanel;
	bool ischeck;
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ischeck = !ischeck;
			if (ischeck) {
				ExitPanel.SetActive (true);
			} else {
				ExitPanel.SetActive (false);
			}
		}
	}
	public void Play()
	{
        Application.LoadLevel ("LevelSelection");
	}
    public void Exit()
    {

     }
	public void RateUs()
	{
		Application.OpenURL (Rate);
	}
	public void MoreGame()
	{
		Application.OpenURL (Moregames);
	}

    public void Yes()
	{
		Application.Quit ();
	}
	public void No()
	{
		// Flips ischeck back so that the next Escape press reopens the panel instead of toggling
		// it to hidden.
		ischeck = !ischeck;
		ExitPanel.SetActive (false);
	}
}
