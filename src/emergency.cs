/*
 * Drains a heart fill image while startDeceleration is true and fails the level if the fill drops
 * below 0.1; ButtonPress refills it to 1. StartDeceleration only takes effect while this object is
 * active in the hierarchy. On failure, the heart animation stops, and three real-time seconds
 * later the parent, the car and the siren sound are turned off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class emergency : MonoBehaviour {

    public bool startDeceleration;
    public GameObject heart;
    public GameObject Esound;
    public GameObject car;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (startDeceleration)
        {
            // fillAmount is clamped to the range 0 to 1. At the default rate of 5, a full heart
            // drops below 0.1 in about 0.18 seconds.
            heart.GetComponent < Image >().fillAmount -= Time.deltaTime * decelrationRate;
        }
        // This check runs only while draining, so a fill below 0.1 fails the level and starts Fail
        // once.
        if (startDeceleration && heart.GetComponent<Image>().fillAmount < 0.1f)
        {
            startDeceleration = false;
            SchoolDoctorGameManager.instance.LevelFailed();
            heart.transform.parent.transform.GetComponent<Animator>().enabled = false;
            StartCoroutine(Fail());
        }
    }

    public void ButtonPress()
    {
        heart.GetComponent<Image>().fillAmount = 1;
    }

    IEnumerator Fail()
    {

        // A real-time wait, so it completes even while timeScale is 0.
        yield return new WaitForSecondsRealtime(3);
        this.gameObject.transform.parent.transform.gameObject.SetActive(false);
        car.SetActive(false);
        Esound.GetComponent<AudioSource>().Stop();
    }

    public float decelrationRate = 5f;
    public void StartDeceleration(bool value)
    {
        if (gameObject.activeInHierarchy)
        {
            startDeceleration = value;
        }
    }

}
