/*
 * Runs one wound-treatment sequence through 2D trigger contacts with draggable tools: cotton is
 * rubbed on, then an injection is given, then three stapler stitches are made for wound types
 * other than LEGBANDAGE and HEADBANDAGE, and finally a bandage is applied. Each stage fills the
 * shared slider from SliderAndMessageManager in a coroutine. Once the slider passes a threshold,
 * the stage resets it, sends back or locks the finished tool through HealingManager, enables the
 * collider or raycast target the next tool needs, and updates the prompt text. The stages
 * therefore have to run in this order. When the bandage fill completes, the result is reported to
 * the scene object that matches woundType.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WoundedLeg : ModuleParent
{
    /// <summary>
    /// Decides whether stapling happens (it is skipped for LEGBANDAGE and HEADBANDAGE) and which
    /// scene method is called when bandaging finishes.
    /// </summary>
    public WOUNDTYPE woundType;

    /// <summary>
    /// Slider units added per second of frame time in each fill step; for example at 20, the
    /// injection and bandage fills reach 99 about 4.95 seconds after their one-second delay.
    /// </summary>
    public float sliderLerpRate = 20;
    /// <summary>
    /// Receives staplerImages[staplerPositionIndex] after each staple, so it shows the stitches
    /// made so far.
    /// </summary>
    public Image stichImage;

    // Cotton
    bool cottonEntered = false;
    /// <summary>
    /// Set once the cotton fill reaches 99; from then on, cotton contacts no longer start progress
    /// checks.
    /// </summary>
    bool cottonApplied = false;
    Slider fillSlider;
    Vector3 cottonOriginalPosition;

    GameObject stapler;
    Transform[] staplerTransforms;
    Button stapleButton;
    /// <summary>
    /// Index of the last staple made; Start sets it to -1 so the stapler first sits at
    /// staplerTransforms[0] and the first staple shows staplerImages[0].
    /// </summary>
    int staplerPositionIndex = 0;

    /// <summary>
    /// True while a stitch's slider fill is running; the staple routine only adds to the slider
    /// while it is set.
    /// </summary>
    bool canStitch;
    Sprite[] staplerImages;
    public Image legBandageImage;
    public Image cottonAppliedImage;
    GameObject bandage;

    /// <summary>
    /// Caches the shared tools and slider from the HealingManager and SliderAndMessageManager
    /// singletons, so both instances must be assigned before this Start runs.
    /// </summary>
    void Start()
    {
        canStitch = false;
        staplerPositionIndex = -1;

        stapler = HealingManager.instance.Stapler;
        staplerTransforms = HealingManager.instance.staplerTransforms;
        stapleButton = HealingManager.instance.stapleButton;
        staplerImages = HealingManager.instance.stapleImages;
        fillSlider = SliderAndMessageManager.instance.fillSlider;
        fillSlider.value = 0;

        bandage = HealingManager.instance.Bandage;

        SliderAndMessageManager.instance.message.SetActive(true);
    }

    #region --Collision and application

    /// <summary>
    /// Runs every physics step while something overlaps. While cotton has entered and is not yet
    /// applied, each call starts a new check coroutine, so several checks can run at once while the
    /// cotton is rubbed.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("cotton"))
        {
            if(!cottonApplied)
                cottonEntered = true;
        }

        if(cottonEntered)
        {
            if (!cottonApplied)
            {
                StartCoroutine(CheckIfCottonApplying(other.gameObject));
            }
            else
            {
                StopCoroutine("CheckIfCottonApplying");
            }
        }
    }

    /// <summary>
    /// Each tool is handled once: its collider is disabled at once so the enter event cannot
    /// restart its stage, and its hint animation is hidden.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        print(other.gameObject.name);
        if (other.gameObject.name.Contains("Injection"))
        {
            HealingManager.instance.InjectionAnimation.SetActive(false);
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            InsertInjection();
        }

        if (other.gameObject.name.Contains("Stapler"))
        {
            HealingManager.instance.staplerAnimation.SetActive(false);
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            ApplyStiches();
        }

        if (other.gameObject.name.Contains("bandage"))
        {
            HealingManager.instance.bandageAnimation.SetActive(false);
            // Dragging is switched off and the Animator switched on, so the bandage plays its own
            // animation in place.
            other.GetComponent<MoveWithMouse>().enabled = false;
            other.gameObject.GetComponent<Animator>().enabled = true;
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            CoverWoundWithBandage();
        }
    }

    /// <summary>
    /// Only cotton leaving clears cottonEntered, which stops OnTriggerStay2D from starting new
    /// checks.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("cotton"))
        {
            cottonEntered = false;
        }
    }

    /// <summary>
    /// Counts progress only if the cotton moved during a 0.2 second wait, so holding it still over
    /// the wound adds nothing. Each check that sees movement raises the applied-cotton image alpha
    /// by 10/255 over the color read when that check began, and adds one slider step. At 99 the
    /// cotton is sent back and locked, and the injection stage begins.
    /// </summary>
    IEnumerator CheckIfCottonApplying(GameObject cotton)
    {
        Color cottonAppliedColor = cottonAppliedImage.color;

        Vector3 oldPosition = cotton.transform.position;

        yield return new WaitForSeconds(0.2f);

        Vector3 newPosition = cotton.transform.position;

        if (oldPosition != newPosition)
        {
            cottonAppliedColor.a += 10 / 255.0f;
            cottonAppliedImage.color = cottonAppliedColor;
            UpdateSliderValue();

            if (fillSlider.value >= 99)
            {
                HealingManager.instance.ResetCottonPosition();
                HealingManager.instance.Cotton.GetComponent<MoveWithMouse>().enabled = false;
                HealingManager.instance.Cotton.GetComponent<BoxCollider2D>().enabled = false;
                HealingManager.instance.cottonImage.raycastTarget = false;
                CottonApplied();
                // Stops every coroutine on this component, including other cotton checks still
                // waiting, so none of them adds to the slider after it was reset.
                StopAllCoroutines();
            }
        }
    }
    #endregion

    #region --Cotton Procedure

    void UpdateSliderValue()
    {
        // One fill step scaled by frame time; nothing here clamps the value, so the slider's own
        // range limits it.
        fillSlider.value += sliderLerpRate * Time.deltaTime;
    }

    /// <summary>
    /// Moves the sequence from cotton to injection: clears and hides the slider, shows the
    /// injection hint, and makes the injection clickable and collidable.
    /// </summary>
    void CottonApplied()
    {
        HealingManager.instance.cottonImage.GetComponent<MoveWithMouse>().enabled = true;
        HealingManager.instance.cottonImage.raycastTarget = false;
        cottonApplied = true;
        fillSlider.value = 0;
        fillSlider.gameObject.SetActive(false);

        HealingManager.instance.ApplyCottonAnimation.SetActive(false);
        HealingManager.instance.InjectionAnimation.SetActive(true);
        HealingManager.instance.Injection.GetComponent<BoxCollider2D>().enabled = true;
        HealingManager.instance.injectionImage.raycastTarget = true;

        SetMessageText("Now Give injection");
        HealingManager.instance.promptMessage.SetActive(true);
    }

    void SetMessageText(string text)
    {
        SliderAndMessageManager.instance.messageText.text = text;
    }
    #endregion

    #region --Injection Procedure

    /// <summary>
    /// Plays the injection animation in place with dragging and the collider switched off, then
    /// starts the slider fill that ends the injection.
    /// </summary>
    void InsertInjection()
    {
        Animator injectoinAnimator = HealingManager.instance.Injection.GetComponent<Animator>();
        HealingManager.instance.InjectionAnimation.SetActive(false);
        HealingManager.instance.Injection.GetComponent<MoveWithMouse>().enabled = false;
        injectoinAnimator.enabled = true;
        injectoinAnimator.SetBool("fillInjection", false);
        HealingManager.instance.Injection.GetComponent<BoxCollider2D>().enabled = false;
        StartCoroutine(UpdateInjectionSliderRoutine());
    }

    /// <summary>
    /// Waits one second, then adds one fill step per frame until the slider reaches 99 and calls
    /// InjectionGiven once.
    /// </summary>
    IEnumerator UpdateInjectionSliderRoutine()
    {
        yield return new WaitForSeconds(1);

        while (true)
        {
            yield return null;

            UpdateSliderValue();

            if (fillSlider.value >= 99)
            {
                InjectionGiven();
                break;
            }
        }
    }

    /// <summary>
    /// Enables the stapler collider for every wound type, but shows the stapling prompt only for
    /// non-bandage types. LEGBANDAGE and HEADBANDAGE go straight to the bandage and leave the reset
    /// slider visible for the bandage fill.
    /// </summary>
    void InjectionGiven()
    {
        stapler.GetComponent<BoxCollider2D>().enabled = true;
        HealingManager.instance.Injection.GetComponent<Animator>().enabled = false;
        HealingManager.instance.ResetInjectionPosition();
        fillSlider.value = 0;

        if (woundType != WOUNDTYPE.LEGBANDAGE && woundType != WOUNDTYPE.HEADBANDAGE)
        {
            fillSlider.gameObject.SetActive(false);
            SetMessageText("Now Stitch the wound using stapler");
            HealingManager.instance.staplerAnimation.SetActive(true);
            HealingManager.instance.promptMessage.SetActive(true);
            HealingManager.instance.StaplerTargetImage.raycastTarget = true;
        }
        else
        {
            if (woundType == WOUNDTYPE.LEGBANDAGE)
            {
                SetMessageText("Now Apply Bandage On Leg");
            }
            else if (woundType == WOUNDTYPE.HEADBANDAGE)
            {
                SetMessageText("Now Apply Bandage On Head");
            }

            HealingManager.instance.promptMessage.SetActive(true);
            HealingManager.instance.bandageAnimation.SetActive(true);
            HealingManager.instance.bandageImage.raycastTarget = true;
        }
    }
    #endregion

    #region --Stapling Procedure

    /// <summary>
    /// Starts stapling: stapler dragging is locked and the staple button is shown. With the index
    /// still at -1, the stapler is placed at staplerTransforms[0].
    /// </summary>
    void ApplyStiches()
    {
        HealingManager.instance.staplerAnimation.SetActive(false);
        stapler.GetComponent<MoveWithMouse>().enabled = false;
        
        stapleButton.gameObject.SetActive(true);
        ChangeStaplerPosition();
    }

    /// <summary>
    /// Each press makes one stitch, up to three (the index goes from -1 to 2). For example, the
    /// first press sets index 0, shows staplerImages[0], moves the stapler to staplerTransforms[1]
    /// and starts a fill. The third press sets index 2, shows staplerImages[2] and leaves the
    /// stapler where it is. The button stays non-interactable until the fill reaches the next
    /// stitch mark.
    /// </summary>
    public void Staple()
    {
        if (staplerPositionIndex < 2)
        {
            stapleButton.interactable = false;
            canStitch = true;
            staplerPositionIndex++;
            stichImage.sprite = staplerImages[staplerPositionIndex];

            if (staplerPositionIndex < 2)
            {
                ChangeStaplerPosition();
            }
            StartCoroutine(UpdateStapleSliderRoutine());
        }

        print(staplerPositionIndex);
    }

    /// <summary>
    /// Places the stapler at the transform one past the current index, so staplerTransforms needs
    /// at least three entries.
    /// </summary>
    void ChangeStaplerPosition()
    {
        stapler.transform.position = staplerTransforms[staplerPositionIndex + 1].position;
        stapler.transform.rotation = staplerTransforms[staplerPositionIndex + 1].rotation;
    }

    /// <summary>
    /// Ends stapling: hides the staple button and the slider, sends the stapler back and makes the
    /// bandage available.
    /// </summary>
    void WoundStapled()
    {
        stapleButton.gameObject.SetActive(false);
        HealingManager.instance.bandageAnimation.SetActive(true);
        HealingManager.instance.ResetStaplerPosition();
        fillSlider.value = 0;
        fillSlider.gameObject.SetActive(false);
        SetMessageText("Now Cover the wound with bandage");
        HealingManager.instance.promptMessage.SetActive(true);
        	EnableBandage();
    }

    /// <summary>
    /// Adds one step per frame, scaled by fixedDeltaTime, while canStitch is set. It stops at each
    /// stitch mark to re-enable the button, and at 95 it ends stapling and stops all coroutines.
    /// </summary>
    IEnumerator UpdateStapleSliderRoutine()
    {
        while(true)
        {
            yield return null;

            if(canStitch)
            fillSlider.value += sliderLerpRate * Time.fixedDeltaTime;

            // The stitch-mark check runs before the 95 check, so for the first two stitches the
            // mark is hit first and the routine ends, waiting for the next press.
            if(CheckIfStitchingComplete())
            {
                canStitch = false;
                stapleButton.interactable = true;

                break;
            }

            if(fillSlider.value >= 95)
            {
                WoundStapled();
                StopAllCoroutines();
                break;
            }
        }
    }

    /// <summary>
    /// The mark for the current stitch is 33 times (index + 1). It counts as reached once the
    /// slider is above that mark and its remainder by 33 truncates to 0. For example, index 0 gives
    /// 33, so a value of 33.2 passes; index 1 gives 66; index 2 gives 99, but the routine's 95
    /// check is reached first.
    /// </summary>
    bool CheckIfStitchingComplete()
    {
        bool valueReached = false;

        int multiplyValue = 33;

        int stichingValue = (multiplyValue + (staplerPositionIndex * multiplyValue));

        if (fillSlider.value > stichingValue && (int)(fillSlider.value % multiplyValue) == 0)
        {
            valueReached = true;
        }
        
        return valueReached; 

    }
    #endregion

    #region --Applying Bandage

    /// <summary>
    /// Shows the bandage and makes it clickable so it can be dragged.
    /// </summary>
    void EnableBandage()
    {
        bandage.SetActive(true);
        HealingManager.instance.bandageImage.raycastTarget = true;
    }

    /// <summary>
    /// Snaps the bandage to the target transform and starts its fill.
    /// </summary>
    void CoverWoundWithBandage()
    {
        bandage.transform.position = HealingManager.instance.bandageTargetTransform.position;
        bandage.transform.rotation = HealingManager.instance.bandageTargetTransform.rotation;
        StartCoroutine(UpdateBandageSliderRoutine());
    }

    /// <summary>
    /// Waits one second and fills one step per frame up to 99. It then locks the bandage image,
    /// shows the bandaged-leg image, waits five more seconds and reports completion.
    /// </summary>
    IEnumerator UpdateBandageSliderRoutine()
    {
        yield return new WaitForSeconds(1);

        while (true)
        {
            yield return null;

            UpdateSliderValue();

            if (fillSlider.value >= 99)
            {
                bandage.GetComponent<Image>().raycastTarget = false;
                bandage.GetComponent<Animator>().enabled = false;
                bandage.GetComponent<MoveWithMouse>().enabled = true;
                legBandageImage.gameObject.SetActive(true);
                yield return new WaitForSeconds(5);
                
                HealingManager.instance.ApplyCottonAnimation.SetActive(false);
                fillSlider.enabled = false;

                // Marks healing complete in HealingManager and makes the report fields
                // non-interactable before the scene is notified.
                HealingManager.instance.healingComplete = true;

                SchoolDoctorGameManager.instance.leftJoystick.GetComponent<LeftJoystick>().ResetPosition();
                ReportManager.instance.SetAllFieldsUnInteractable();

                //Complete that part in CPR scene
                if (woundType == WOUNDTYPE.LEGBANDAGE)
                {
                    // LEGBANDAGE is used in two scenes, so the active scene is compared with each
                    // scene singleton; if neither matches, no scene is notified.
                    if (ActiveSceneManager.instance.currentScene == AmbulanceScene.instance)
                    {
                        AmbulanceScene.instance.LegBandageSuccessful();
                    }
                    else if(ActiveSceneManager.instance.currentScene == GymnasiumScene.instance)
                    {
                        GymnasiumScene.instance.LegBandageSuccessful();
                    }

                }
                else if (woundType == WOUNDTYPE.LEGWOUND)
                {
                    // LEGWOUND and ARMWOUND report to the CPR scene and HEADBANDAGE to the
                    // gymnasium; any other type only sets the flags above.
                    CPRScene.instance.LegHealingSuccessfull();
                }
                else if (woundType == WOUNDTYPE.ARMWOUND)
                {
                    CPRScene.instance.ArmHealingSuccessfull();
                }else if (woundType == WOUNDTYPE.HEADBANDAGE)
                {
                    GymnasiumScene.instance.HeadBandageSuccessful();
                }
                break;
            }
        }
    }
    #endregion

    /// <summary>
    /// Both overrides only forward to ModuleParent.
    /// </summary>
    public override void StartModule(System.Action callbackAction)
    {
        base.StartModule(callbackAction);

    }

    public override void ModuleCompleted()
    {
        base.ModuleCompleted();
    }
}
