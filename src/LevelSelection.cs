/*
 * Menu button handlers: SelectLevel shows the loading object, logs an analytics event and loads
 * the named scene; Back loads Home and requests an ad.
 */
using UnityEngine;
using System.Collections;


public class LevelSelection : MonoBehaviour {
	public GameObject Loading;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{}
	
	public void SelectLevel (string level)
	{
		Loading.SetActive (true);
		OziAnalyticsManager.reportGeneralEvent ("Level " + level + " Started ");
		Application.LoadLevel (level);
		// The save is created in the same call, after the scene load is requested.
		DataManager.Instance.CreateSave ();
	}


	public void Back()
	{
		Application.LoadLevel("Home");
		ConsoliAds.Instance.ShowScreenSelectionAd();

	}

	IEnumerator Load()
	{
		yield return new WaitForSeconds (0f);
		Application.LoadLevel ("Hospital");
	}
}
