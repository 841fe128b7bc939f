/*
 * Runs the ECG step. Electrodes are placed in a fixed red, yellow, green order, and the body
 * sprite shows each stage. The player then presses a record button while the wave graphic is tall
 * enough, until maxWavesCount presses have counted. Instructions and hints advance through
 * separate calls, and each stops at its last entry. On completion it resets the joystick and, two
 * seconds later, reports to DefibScene or else GymnasiumScene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ECGManager : ModuleParent
{
    public static ECGManager instance;

    [HideInInspector]
    public bool isCPRComplete;
    public Button ecgRecordButton;
    public int maxWavesCount;
    public Material wavesMaterial;
    public RectTransform wavesRectTransform;

    public GameObject ecgCounterTextParent;
    public Text ecgCountText;
    int ecgCount;
    float wavesYScale;
    bool isScaleGreater;

    [Header("------Waves-----")]
    public Image waveImage;
    public Sprite[] waveSprites;
    public float waveInvokeTime;
    public float waveRepeatRate;
    int spriteIndex;

    [Header("------Tweens-----")]
    public GameObject[] tweenAnimations;
    int tweenIndex;

    [Header("------Instructions-----")]
    public string[] instructions;
    int instructionIndex;

    [Header("------ECG-Sprites-----")]
    public Image originalEcgImage;
    public GameObject[] ecgPoints;
    public GameObject[] ecgTriggers;
    public Sprite[] pickSprites;
    public Sprite[] appliedSprites;
    Sprite originalEcgSprite;

    /// <summary>
    /// Static, so these flags are shared by every instance and Awake does not reset them.
    /// </summary>
    [HideInInspector]
    public static bool redApplied;
    [HideInInspector]
    public static bool yellowApplied;
    [HideInInspector]
    public static bool greenApplied;

    public float textureMovingSpeed = 10;

    GameObject message;
    Text messageText;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        ecgCount = 0;
        tweenIndex = 0;
        instructionIndex = 0;
        isCPRComplete = false;
        originalEcgSprite = originalEcgImage.sprite;
    }

    void Start ()
    {
        // message and messageText stay null until this runs, so CheckECG and
        // EnableNextInstructions need Start to have happened first.
        messageText = SliderAndMessageManager.instance.messageText;
        message = SliderAndMessageManager.instance.message;

        messageText.text = instructions[instructionIndex];
        message.SetActive(true);
    }

    void Update () { }

    public void CheckECG()
    {
        // Only presses made while the wave's vertical scale is at least 1.28 count, and each
        // counted press locks the button for 1 second.
        if (wavesRectTransform.localScale.y >= 1.28f)
        {
            ecgCount++;

            ecgRecordButton.interactable = false;
            Invoke("EnableECGRecordButton", 1.0f);
        }
        else
        {
            WrongPress();
        }

        ecgCountText.text = ecgCount.ToString() + "/" + maxWavesCount;

        // An equality test works here because each counted press adds exactly 1.
        if (ecgCount == maxWavesCount)
        {
            //Recording complete
            tweenAnimations[tweenIndex].SetActive(false);
            ecgRecordButton.gameObject.SetActive(false);
            messageText.text = "ECG Complete!";
            message.SetActive(true);
            isCPRComplete = true;

            SchoolDoctorGameManager.instance.leftJoystick.GetComponent<LeftJoystick>().ResetPosition();
            Invoke("EnableNextObjective", 2.0f);
        }
    }

    void EnableNextObjective()
    {
       // DefibScene takes priority when both scene instances exist.
       if(DefibScene.instance != null)
       {
            DefibScene.instance.DefibCalculationSuccessful();
        }
       else if(GymnasiumScene.instance != null)
       {
            GymnasiumScene.instance.DefibCalculationSuccessful();
       }
    }

    void EnableECGRecordButton()
    {
        ecgRecordButton.interactable = true;
    }

    public void EnableNextInstructions()
    {
        // Clamped: past the last instruction, the same text is shown again.
        if(instructionIndex < instructions.Length-1)
        {
            instructionIndex++;
        }

        messageText.text = instructions[instructionIndex];
        message.SetActive(true);
    }

    public void EnableNextAnimation()
    {
        tweenAnimations[tweenIndex].SetActive(false);
        
        // At the last entry the same hint is hidden and then shown again, so it stays visible.
        if(tweenIndex < tweenAnimations.Length-1)
        {
            tweenIndex++;
        }

        tweenAnimations[tweenIndex].SetActive(true);
    }

    public void SwitchSprites(int index)
    {
        // While the pointer is over the point at this index, its pick sprite is shown whatever has
        // been applied.
        bool hasMouseEntered = ecgPoints[index].GetComponent<MoveWithMouse>().mouseEntered;

        // Calls that match none of these branches, such as index 0 after yellow is applied, leave
        // the sprite as it is.
        if(hasMouseEntered)
        {
            originalEcgImage.sprite = pickSprites[index];
        }
        else if (!yellowApplied && !greenApplied && index == 0)
        {
            // Red (index 0) can only change while yellow and green are off; the sprite shows
            // either red applied or the bare image.
            if (redApplied)
            {
                originalEcgImage.sprite = appliedSprites[index];
            }
            else
            {
                originalEcgImage.sprite = originalEcgSprite;
            }
        }
        else if (redApplied && !greenApplied && index == 1)
        {
            // E.g. index 1 with red applied and yellow not yet applied keeps the red-only sprite,
            // appliedSprites[0].
            if (yellowApplied)
            {
                originalEcgImage.sprite = appliedSprites[index];
            }
            else
            {
                originalEcgImage.sprite = appliedSprites[0];
            }
        }
        else if (redApplied && yellowApplied && index == 2)
        {
            // Green follows the same pattern and falls back to appliedSprites[1], the sprite shown
            // once yellow is applied.
            if (greenApplied)
            {
                originalEcgImage.sprite = appliedSprites[index];
            }
            else
            {
                originalEcgImage.sprite = appliedSprites[1];
            }
        }
    }

    public void UpdateWaves()
    {
        waveImage.GetComponent<Animator>().enabled = true;
        StartCoroutine("UpdateWavesRoutine");
    }

    IEnumerator UpdateWavesRoutine()
    {
        while (true)
        {
            yield return null;
            Vector2 mainTextureOffset = wavesMaterial.mainTextureOffset;
            mainTextureOffset.x += textureMovingSpeed * Time.deltaTime;
            wavesMaterial.mainTextureOffset = mainTextureOffset;
        }
    }

    void WrongPress()
    {
    }
}
