/*
 * Runs a hold-to-scan control. While the pointer is held (CityScnner_Down), Update fills a
 * progress bar, so about six seconds of holding fill it from empty. On release (CityScanner_Up), a
 * full bar shows "Complete", locks the report fields, tells the current scene the scan succeeded
 * and hides the grandparent object 3.5 seconds later. Any other bar brings the hint hand back. The
 * bar is never reset, so progress adds up across several presses.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CityScane : MonoBehaviour
{   
    public Image Bar;
    public Text Notification_txt;
    public GameObject hand;
    bool ischeck;
    private void Start() {
    
    }
    
    private void Update() {
        if(ischeck)
        {
            // Dividing deltaTime by 6 adds one sixth of the bar per second held.
            Bar.fillAmount += Time.deltaTime / 6;
        }
    }

    public void CityScnner_Down()
    {
        ischeck = true;
        GetComponent<Animator>().enabled = true;
        hand.SetActive(false);       
    }
    public void CityScanner_Up()
    {       
        ischeck = false;
        GetComponent<Animator>().enabled = false;

        // Image clamps fillAmount to 0..1, so a long enough hold reaches exactly 1.
        if(Bar.fillAmount == 1)
        {
            StartCoroutine(off());
            Debug.Log("MIR Scane Complete");
            Notification_txt.text = "Complete";

            ReportManager.instance.SetAllFieldsUnInteractable();
            if(ActiveSceneManager.instance.currentScene == DefibScene.instance){
                DefibScene.instance.MRICompleteSuccessfully();
            }else if(ActiveSceneManager.instance.currentScene == GymnasiumScene.instance){
                GymnasiumScene.instance.MRICompleteSuccessfully();
            }
        }
        else
        {
            hand.SetActive(true);
        }

    }
    IEnumerator off()
    {
        yield return new WaitForSeconds(3.0f);
        yield return new WaitForSeconds(0.5f);
            transform.parent.parent.gameObject.SetActive(false);
    }
}
