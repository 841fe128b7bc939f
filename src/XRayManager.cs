/*
 * Runs an X-ray step. The player moves an X-ray image until a trigger contact reports it within
 * intersectionDistance of its target, which locks the image and shows the scan button. While
 * XRayScan(true) is in effect, the shared slider fills. When it is full, ScanComplete runs after
 * one second and XRayComplete two seconds later, which shows the full-screen image and sets
 * isXrayComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XRayManager : ModuleParent
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static XRayManager instance;

    public Button XrayButton;
    public Animator XrayAnimation;
    public GameObject fullScreenXRAYImage;
    public GameObject xrayImageAdjustmentButtons;

    public GameObject message;
    public Text messageText;

    public Image XrayImage, finalXrayImage;

    public float sliderFillSpeed;
    private Slider fillSlider;

    public GameObject[] intersectionImages;

    [Header("----Tweens-------")]
    public GameObject[] animations;

    [Header("----Instructions-------")]
    public string[] instructions;
    /// <summary>
    /// Nothing in this class assigns it, so it stays 0 and selects the first instruction and
    /// animation.
    /// </summary>
    private int instructionIndex;

    [HideInInspector]
    public bool isXrayComplete;

    public float intersectionDistance = 0.3f;

    private void MakeSingleton()
    {
        if (instance == null)
            instance = this;
    }

    private void Awake()
    {
        MakeSingleton();
    }

    private void Start()
    {
        SetMessageText(instructions[instructionIndex]);
        message.SetActive(true);
        fillSlider = SliderAndMessageManager.instance.fillSlider;
        fillSlider.value = 0;
    }

    /// <summary>
    /// Called each physics step from CheckXrayIntersection. For example, with the default 0.3, a
    /// distance of 0.25 disables the XrayImage mover and the adjustment buttons so the image stays
    /// put, and shows the scan button; a distance of 0.4 hides the button.
    /// </summary>
    public void CheckIntersection(Vector3 triggerPosition,Vector3 imagePosition)
    {
        float distance = Vector3.Distance(triggerPosition, imagePosition);

        print(distance);

        if(distance <= intersectionDistance)
        {
            animations[0].SetActive(false);
            XrayImage.GetComponent<XrayImage>().enabled = false;
            xrayImageAdjustmentButtons.SetActive(false);
            XrayButton.gameObject.SetActive(true);
        }
        else
        {
            XrayButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The routine is started and stopped by name, which lets the string StopCoroutine end it;
    /// turning the scan off also clears the slider.
    /// </summary>
    public void XRayScan(bool canCalculate)
    {
        XrayAnimation.gameObject.SetActive(canCalculate);
        XrayAnimation.SetBool("canScanXray", canCalculate);

        if (canCalculate)
        {
            fillSlider.gameObject.SetActive(true);
            StartCoroutine("XRayScanRoutine");
        }
        else
        {
            fillSlider.value = 0;
            fillSlider.gameObject.SetActive(false);
            StopCoroutine("XRayScanRoutine");
        }
    }

    /// <summary>
    /// For example, with maxValue 100 and sliderFillSpeed 25 the scan completes in about four
    /// seconds.
    /// </summary>
    IEnumerator XRayScanRoutine()
    {
        while (true)
        {
            yield return null;

            fillSlider.value += sliderFillSpeed * Time.deltaTime;

            if (fillSlider.value >= fillSlider.maxValue)
            {
                XrayButton.gameObject.SetActive(false);
                Invoke("ScanComplete", 1);
                break;
            }
        }
    }

    void ScanComplete()
    {
        XrayImage.enabled = false;
        finalXrayImage.gameObject.SetActive(true);
        XrayButton.enabled = false; 
        SoundManager.instance.StopContinuousClick();

        animations[instructionIndex].SetActive(false);

        foreach (GameObject g in intersectionImages)
        {
            g.SetActive(false);
        }

        fillSlider.gameObject.SetActive(false);
        XrayAnimation.gameObject.SetActive(false);
        Invoke("XRayComplete", 2);
    }

    void XRayComplete()
    {
        xrayImageAdjustmentButtons.SetActive(false);

        fullScreenXRAYImage.SetActive(true);
        isXrayComplete = true;
    }

    /// <summary>
    /// The ambulance scene is called first when both scene singletons exist; if neither exists,
    /// nothing is called.
    /// </summary>
    public void SendCallToSceneFunctions()
    {
        if (AmbulanceScene.instance!=null)
        {
            AmbulanceScene.instance.XRAYCompleted();
        }
        else if (GymnasiumScene.instance != null)
        {
            GymnasiumScene.instance.XRAYCompleted();
        }
    }

    void SetMessageText(string text)
    {
        messageText.text = text;
    }
}
