using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the wound tools and prompts that WoundedLeg drives, and puts the cotton, injection and
/// stapler back where they stood at start.
/// </summary>
public class HealingManager : MonoBehaviour
{
    /// <summary>
    /// Each wound module holds its own manager; the one whose module was switched on last.
    /// </summary>
    public static HealingManager instance;

    [Header("-----Cotton------")]
    public GameObject Cotton;
    public Image cottonImage;
    public GameObject ApplyCottonAnimation;

    [Header("-----Injection------")]
    public GameObject Injection;
    public Image injectionImage;
    public GameObject InjectionAnimation;

    [Header("-----Stapler------")]
    public GameObject Stapler;
    public Transform[] staplerTransforms;
    public Button stapleButton;
    public Sprite[] stapleImages;
    public Image StaplerTargetImage;
    public GameObject staplerAnimation;

    [Header("-----Bandage------")]
    public GameObject Bandage;
    public Image bandageImage;
    public Transform bandageTargetTransform;
    public GameObject bandageAnimation;

    public GameObject promptMessage;
    [HideInInspector]
    public bool healingComplete;

    Vector3 cottonPosition, injectionPosition, staplerPosition;
    Quaternion cottonRotation, injectionRotation, staplerRotation;

    void OnEnable()
    {
        // Runs when its module is switched on, before that module's WoundedLeg.Start reads the tools.
        instance = this;
    }

    void Awake()
    {
        // Captured before any tool is dragged, so the Reset methods return them to the scene layout.
        cottonPosition = Cotton.transform.position;
        cottonRotation = Cotton.transform.rotation;
        injectionPosition = Injection.transform.position;
        injectionRotation = Injection.transform.rotation;
        staplerPosition = Stapler.transform.position;
        staplerRotation = Stapler.transform.rotation;
    }

    public void ResetCottonPosition()
    {
        ResetTool(Cotton, cottonPosition, cottonRotation);
    }

    public void ResetInjectionPosition()
    {
        ResetTool(Injection, injectionPosition, injectionRotation);
    }

    public void ResetStaplerPosition()
    {
        ResetTool(Stapler, staplerPosition, staplerRotation);
    }

    void ResetTool(GameObject tool, Vector3 position, Quaternion rotation)
    {
        tool.transform.position = position;
        tool.transform.rotation = rotation;
    }
}
