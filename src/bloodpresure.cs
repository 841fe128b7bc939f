/*
 * Simulates pumping a blood pressure cuff with a red bar whose y scale grows on press and shrinks
 * on release, animated by iTween over one second. DownState adds Limit while the scale is below
 * 9.5. A release above 6.4 removes Limit and starts Checked, which shows a reading and later hides
 * the grandparent and shows the fade panel. A release at or below 6.4 only lowers the bar by 0.3
 * and shows the hint hand again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class bloodpresure : MonoBehaviour
{

    public GameObject RedBar;
    public GameObject Hand;
    public GameObject fade;
    private bool ischek;
    public Text Notification_Txt;

    public float Limit = 0.5f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    public void DownState()
    {
        Hand.SetActive(false);
        // The target is built from the current scale, which may still be mid-tween; for example,
        // at 6.0 with Limit 0.5 the target is 6.5.
        Vector3 targetScale = new Vector3(1, RedBar.transform.localScale.y + Limit, 1);
        if (RedBar.transform.localScale.y < 9.5)
        {
            iTween.ScaleTo(RedBar, targetScale, 1);
        }
    }
    public void UpState()
    {

        if (RedBar.transform.localScale.y > 6.4f)
        {
            Vector3 targetScale = new Vector3(1, RedBar.transform.localScale.y - Limit, 1);
            iTween.ScaleTo(RedBar, targetScale, 1);
            StartCoroutine(Checked());
        }
        else
        {
            Hand.SetActive(true);
            Vector3 targetScale = new Vector3(1, RedBar.transform.localScale.y - 0.3f, 1);
            iTween.ScaleTo(RedBar, targetScale, 1);
        }
    }


    IEnumerator Checked()
    {
        yield return new WaitForSeconds(2);
        Notification_Txt.text = " H : 135 L : 91";
        Notification_Txt.GetComponent<Animator>().enabled = true;
        Notification_Txt.GetComponent<Animator>().speed = 0.4f;
        Debug.Log("Blood Presuer Messured");
        yield return new WaitForSeconds(4);
        this.gameObject.transform.parent.transform.parent.gameObject.SetActive(false);
        fade.SetActive(true);

    }
}
