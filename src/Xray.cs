/*
 * Moves an X-ray image around the screen while a direction button is held, and a coroutine can
 * hide the panel and show a fade. Pointer_Down stores the pressed button, and each frame Update
 * reads that button's object name to choose the axis. Pointer_Up clears the button and stops the
 * Animator. x and y hold the image position between frames; they start from its position in Start,
 * and each direction stops at a fixed bound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class xRay : MonoBehaviour {

    public GameObject Hand;
    public GameObject fade;
    public Text Notification;

    public Image XrayImage;
    public GameObject xImage;
    public GameObject obj;
    /// <summary>
    /// Cached position that Update writes back instead of reading the transform, so a change made
    /// elsewhere is overwritten by the next step.
    /// </summary>
    float y;
    float x;
    bool isLeft;
    bool isRight;
    bool isUp;
    bool isDown;

    Dropdown dop;
    public bootsetting bSetting;

    public enum bootsetting
    {
        left,
        right,
        up,
        down
    }

    public int speed = 10;

    // Use this for initialization
    void Start()
    {
        y = xImage.GetComponent<RectTransform>().position.y;

        x = xImage.GetComponent<RectTransform>().position.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (obj == null)
            return;

        // A button named isRight raises y, up to 300.
        if (obj.name == "isRight")
        {
            if (y < 300)
            {
                Debug.Log("isRight");
                // Moves speed units per second; for example, at speed 10 a full run from 0 to 300
                // takes 30 seconds of holding.
                y += Time.deltaTime * speed;

                xImage.GetComponent<RectTransform>().position = new Vector3(xImage.GetComponent<RectTransform>().position.x, y, xImage.GetComponent<RectTransform>().position.z);
            }
        }
        if (obj.name == "isLeft")
        {
            if (y > 0)
            {
                Debug.Log("isLeft");
                y -= Time.deltaTime * speed;

                xImage.GetComponent<RectTransform>().position = new Vector3(xImage.GetComponent<RectTransform>().position.x, y, xImage.GetComponent<RectTransform>().position.z);
            }
        }
        if (obj.name == "isUp")
        {
            // isUp moves x toward 1500 and isDown moves it toward 400. Each bound is checked
            // before the step, so x can go past it by up to one frame's step.
            if (x < 1500)
            {
                Debug.Log("isUp  " + x);
                x += Time.deltaTime * speed;

                xImage.GetComponent<RectTransform>().position = new Vector3(x, xImage.GetComponent<RectTransform>().position.y, xImage.GetComponent<RectTransform>().position.z);
            }
        }
        if (obj.name == "isDown")
        {
            if (x > 400)
            {
                Debug.Log("isDown");
                x -= Time.deltaTime * speed;

                xImage.GetComponent<RectTransform>().position = new Vector3(x, xImage.GetComponent<RectTransform>().position.y, xImage.GetComponent<RectTransform>().position.z);
            }
        }
    }
    /// <summary>
    /// Called by the button's pointer-down event with the button itself; the button's name selects
    /// the direction.
    /// </summary>
    public void Pointer_Down(GameObject button)
    {
        obj = button;
    }
    public void Pointer_Up()
    {
        this.GetComponent<Animator>().enabled = false;
        obj = null;
    }
    IEnumerator Fading()
    {
        yield return new WaitForSeconds(2f);
        // Deactivates the grandparent, which hides this object along with its container.
        this.gameObject.transform.parent.transform.parent.gameObject.SetActive(false);
        fade.SetActive(true);

    }

}
