/*
 * Runs a press-and-hold weighing step. Holding the pointer plays the machine's animation and hides
 * the hint hand, and releasing it pauses the animation. An animation event then shows the weight
 * and opens a fade panel two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeightMachine : MonoBehaviour
{
    public Text Notification;

    public GameObject Hand;
    public GameObject fadePanel;
   private bool ischeck = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    public void Pointer_Down()
    {
        Hand.SetActive(false);
        this.GetComponent<Animator>().enabled = true;
    }
    public void Pointer_Up()
    {
        this.GetComponent<Animator>().enabled = false;
        // Once the weight has been shown, ischeck is false, so the hint hand stays hidden on
        // release.
        if (ischeck)
        {
            Hand.SetActive(true);
        }
    }

    public void Animation_Triiger()
    {
        Notification.text = " 105 KG";
        ischeck = false;
        Debug.Log("Weight Is done");
        Invoke("Fade", 2f);
    }
    void Fade()
    {
        fadePanel.SetActive(true);
    }

}
