/*
 * Runs a defibrillation counter. A press counts only while the wave graphic's vertical scale is at
 * least 1.28, and reaching maxCPRCount ends the step. A coroutine started in Start scrolls the
 * wave texture while the object is active. Four seconds after completion it resets the joystick
 * and calls the completion method of whichever of three scenes ActiveSceneManager reports as
 * current.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DefibManager : MonoBehaviour {

    [HideInInspector]
    public bool isCPRComplete;

    public int maxCPRCount;
    public Image waveImage;

    public Material wavesMaterial;
    public RectTransform wavesRectTransform;

    public Text ecgCountText;
    int ecgCount;
    float wavesYScale;
    bool isScaleGreater;

    public float textureMovingSpeed = 10;

    public GameObject message;
    public Text messageText;

    public Text defibCountText;
    public Button defibRecordButon;
    int defibCount;

    [HideInInspector]
    public bool isDefibComplete;
    bool enableHandsAnim;
    public Animator handAnimation;

    void Start ()
    {
        enableHandsAnim = true;
        defibCount = 0;
        UpdateWaves();
    }

    public void CalculateDefib()
    {
        // A press below the threshold only refreshes the text. A counted press locks the button
        // for 1 second, so one tap cannot count twice.
        if(wavesRectTransform.localScale.y >= 1.28f)
        {
            ecgCount++;

            defibRecordButon.interactable = false;
            Invoke("EnableDefibRecordButton", 1.0f);
        }

        ecgCountText.text = ecgCount.ToString() + " / " + maxCPRCount;

        // An equality test works here because each counted press adds exactly 1.
        if(ecgCount == maxCPRCount)
        {
            defibRecordButon.interactable = false;
            defibCountText.text = "Complete.";

            messageText.text = "Defib completed successfully!!!";
            message.SetActive(true);

            isCPRComplete = true;
            defibRecordButon.gameObject.SetActive(false);
            Invoke("CPRComplete", 4.0f);
        }
    }

    void EnableDefibRecordButton()
    {
        defibRecordButon.interactable = true;
    }

    void CPRComplete()
    {
        SchoolDoctorGameManager.instance.leftJoystick.GetComponent<LeftJoystick>().ResetPosition();

        // If none of the three scenes is current, only the joystick is reset.
        if (ActiveSceneManager.instance.currentScene == CPRScene.instance)
        {
            CPRScene.instance.CPRComplete();
        }

        else if (ActiveSceneManager.instance.currentScene == GymnasiumScene.instance)
        {
            GymnasiumScene.instance.CPRComplete();
        }

        else if (ActiveSceneManager.instance.currentScene == DefibScene.instance)
        {
            DefibScene.instance.DefibCalculationSuccessful();
        }
    }

    public void UpdateWaves()
    {
        StartCoroutine("UpdateWavesRoutine");
    }

    IEnumerator UpdateWavesRoutine()
    {
        while (true)
        {
            yield return null;
            Vector2 mainTextureOffset = wavesMaterial.mainTextureOffset;
            // E.g. speed 10 at 60 fps adds about 0.17 to the x offset per frame.
            mainTextureOffset.x += textureMovingSpeed * Time.deltaTime;
            wavesMaterial.mainTextureOffset = mainTextureOffset;
        }
    }

    public void EnableHandsAnimation(bool enable)
    {
        handAnimation.SetBool("defibOn", enable);
        // The parameter is cleared 0.1 seconds later, so each call gives the animator a short
        // pulse.
        Invoke("DisableDefibOn", 0.1f);
    }

    public void DisableDefibOn()
    {
        handAnimation.SetBool("defibOn", false);
    }
}
