/*
 * Runs one gameplay scene for a single level. On Start it picks the level index, taken from the
 * level-selection screen or, when canTestLevels is set, from the inspector. It then activates that
 * level's scene object, moves the player to the matching spawn point, destroys the other level
 * objects and shows the objective with time frozen. LevelComplete and LevelFailed stop environment
 * sounds, freeze time and show a panel. Nextlevel and Restart reload this same scene, so the level
 * played next is whatever LevelSelectionManager.selectedLevelNumber holds at reload.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PopulationEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.UI.Extensions;
using UnityEngine.Advertisements;



public class SchoolDoctorGameManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged but are not destroyed.
    /// </summary>
    public static SchoolDoctorGameManager instance;
    [Header("-----UI------")]
    public GameObject              objectivePanel;
    public GameObject              pausePanel;
    public GameObject              levelCompletePanel;
    public GameObject              rateUsPanel;
    public GameObject              levelCompleteNextButton;
    public GameObject              levelFailedPanel;
    public GameObject              fadeImage;             
    public GameObject              loadingImage;          
    public GameObject              leftJoystick;         
    public Camera                  UICamera;
    public GameObject              levelObjective;
    public Button                  objectiveOkButton; 
    public Text                    objectiveText;
    public float objectiveSetterSpeed;

    [Header("-----LEVELS------")]
    public CustomSceneManager[]    Scenes;
    public GameObject[]            spawnPoints;
         
    [Header("-----OBJECTIVES------")]
    public string[]                objectives;

    public GameObject            player;
    public GameObject            chair;
    public GameObject            defib;
    public AutoCam               autoCam;
    ThirdPersonCharacter         thirdPersonChar;

    /// <summary>
    /// Taken from the chosen scene in SetReferences; SetIKBasedOnLevelType reads it to decide which
    /// props and character flags to set.
    /// </summary>
    private CurrentLevelType     currentLevelType;
    // Incase of directly starting a level in unity editor
    public bool                  canTestLevels;
    /// <summary>
    /// Level index used when canTestLevels is set; otherwise SetReferences overwrites it with the
    /// selected level.
    /// </summary>
    [SerializeField]
    int                          levelNumber;


    void Awake () 
    {
        MakeSingleton();
    }

    void ShowInterstitial()
    {
        ConsoliAds.Instance.ShowGameplayAd();
    }
	void Start ()
    {
        LanletraAnalyticsManager.reportGeneralEvent("LevelStarted:" + LevelSelectionManager.selectedLevelNumber);
        SetReferences();
    }

    /// <summary>
    /// Scenes, spawnPoints and objectives are indexed by the same level number, so each needs an
    /// entry at levelNumber. The other level objects are destroyed, not just disabled, so only the
    /// chosen one exists after this runs.
    /// </summary>
    void SetReferences()
    {
        if(!canTestLevels)
        {
            levelNumber = LevelSelectionManager.selectedLevelNumber;
        }

        Scenes[levelNumber].gameObject.SetActive(true);

        ActiveSceneManager.instance.currentScene = Scenes[levelNumber];
        thirdPersonChar                          = player.GetComponent<ThirdPersonCharacter>();
        currentLevelType                         = Scenes[levelNumber].levelType;
        SetPlayerPosition(spawnPoints[levelNumber].transform);
        EnableGameObject(Scenes[levelNumber].gameObject, true);
        DestroyAllExceptIndex(Scenes, levelNumber);
         
        EnableGameObject(levelObjective, true);
        // Shows the objective and freezes time; play resumes only when ObjectiveOK sets the time
        // scale back to 1.
        SetObjectiveText(objectives[levelNumber]);
    }

	void MakeSingleton () 
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Clearing and then appending leaves exactly the given text; the time scale goes to 0 so the
    /// level waits behind the objective panel.
    /// </summary>
    void SetObjectiveTextRoutine(string text)
    {
        objectiveText.text = string.Empty;
         objectiveText.text += text;
        Time.timeScale = 0f;
    }

    void EnableGameObject(GameObject objectToEnable,bool enable)
    {
        objectToEnable.SetActive(enable);
    }

    public void SetObjectiveText(string text)
    {
        SetObjectiveTextRoutine(text);
    }

    void DestroyAllExceptIndex(CustomSceneManager[] scenes, int index)
    {
        for (int i = 0; i < scenes.Length; i++)
        {
            if (i != index)
                Destroy(scenes[i].gameObject);

        }
    }

    void SetPlayerPosition(Transform newPosition)
    {
        player.transform.position = newPosition.position;
        player.transform.rotation = newPosition.rotation;

    }

    /// <summary>
    /// Each level type picks which prop is visible and which pose flags the character uses. Bp and
    /// Stature leave onDefib as it was; None only clears the flags and leaves the props untouched.
    /// </summary>
    public void SetIKBasedOnLevelType()
    {
        if (currentLevelType == CurrentLevelType.Bp)
        {
            EnableChair();
            thirdPersonChar.onChair = true;
        }
        if (currentLevelType == CurrentLevelType.Stature)
        {
            EnableStature();
            thirdPersonChar.onChair = false;
        }
        if (currentLevelType == CurrentLevelType.Defib)
        {
            EnableDefib();
            thirdPersonChar.onDefib = true;
            thirdPersonChar.onChair = false;
        }
        if(currentLevelType == CurrentLevelType.None)
        {
            thirdPersonChar.onDefib  = false;
            thirdPersonChar.onChair  = false;
        }
    }

    void EnableChair()
    {
        EnableGameObject(chair, true);
        EnableGameObject(defib, false);
    }

    void EnableStature()
    {
        EnableGameObject(chair, false);
        EnableGameObject(defib, false);
    }

    void EnableDefib()
    {
        EnableGameObject(chair, false);
        EnableGameObject(defib, true);
    }   

    /// <summary>
    /// When RatingCount is 0 the rate-us panel opens alongside the complete panel; once OpenLink
    /// sets it to 1, only the complete panel shows.
    /// </summary>
    public void LevelComplete()
    {
        SoundHandlerGameplay.instance.PlayAllEnvironmentSounds(false);
        if(PlayerPrefsManager.RatingCount == 0)
        {
            ShowRateUsPanel();
            ShowLevelCompletePanel();
        }
        else
        {
              ShowLevelCompletePanel();
        }
      }

    void ShowRateUsPanel()
    {
        LanletraAnalyticsManager.ratePopUpShown();
        rateUsPanel.SetActive(true);
    }

    public void OpenLink(string url)
    {
        LanletraAnalyticsManager.ratePopRateUsClicked();
        Application.OpenURL(url);
        PlayerPrefsManager.RatingCount = 1;
    }
    public void CloseRateUs()
    {
        LanletraAnalyticsManager.ratePopLaterClicked();
    }

    public void ShowLevelCompletePanel()
    {
        LanletraAnalyticsManager.reportGeneralEvent("LevelSuccess: " +LevelSelectionManager.selectedLevelNumber);
        // Advances the selection before the panel shows, so Nextlevel reloading this scene starts
        // the next level; Restart steps it back.
        if(LevelSelectionManager.selectedLevelNumber < 5)
        {
            LevelSelectionManager.selectedLevelNumber++;
            // Unlocks one more level only when the player has just cleared the highest unlocked
            // one. Example: selected 1 with 2 unlocked becomes selected 2, which matches, so
            // UnlockedLevels rises to 3.
            if (LevelSelectionManager.selectedLevelNumber < 5 && PlayerPrefsManager.UnlockedLevels == LevelSelectionManager.selectedLevelNumber)
            {
                PlayerPrefsManager.UnlockedLevels++;
            }

        }
        print("Unlocked" + PlayerPrefsManager.UnlockedLevels + "  selected Lvl " + LevelSelectionManager.selectedLevelNumber);
        // After the last level the Next button is hidden. Example: selected 4 with 5 unlocked
        // becomes 5; both now equal 5, so the button is switched off.
        if (PlayerPrefsManager.UnlockedLevels == 5 && LevelSelectionManager.selectedLevelNumber == PlayerPrefsManager.UnlockedLevels)
        {
            levelCompleteNextButton.SetActive(false);
        }
        // Freezes gameplay behind the panel; Nextlevel, Restart or BackToMenu restore the time
        // scale.
        Time.timeScale = 0f;
        levelCompletePanel.SetActive(true);
        levelCompletePanel.GetComponent<AudioSource>().Play();
        ConsoliAds.Instance.ShowGameplayAd();
    }
    void ShowInterstitialAd()
    {
        ConsoliAds.Instance.ShowGameplayAd();
    }

    /// <summary>
    /// Leaves the level selection unchanged, so Restart from this panel replays the same level.
    /// </summary>
    public void LevelFailed()
    {
        SoundHandlerGameplay.instance.PlayAllEnvironmentSounds(false);
        LanletraAnalyticsManager.reportGeneralEvent("LevelFailed: " + LevelSelectionManager.selectedLevelNumber);
        Time.timeScale = 0f;
        levelFailedPanel.SetActive(true);
        levelFailedPanel.GetComponent<AudioSource>().Play();
        ShowInterstitialAd();
    }
    
    public void Nextlevel()
    {
        // Time.timeScale is global and survives the reload, so it must return to 1 first or the
        // next level would start frozen.
        Time.timeScale           = 1f;
        loadingImage.SetActive(true);
        // Reloads the current scene by build index; SetReferences then starts whatever level
        // selectedLevelNumber now holds.
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Stops environment audio and the auto camera along with time; ResumeGame turns all three back
    /// on in the same order.
    /// </summary>
    public void PauseGame()
    {
        SoundHandlerGameplay.instance.PlayAllEnvironmentSounds(false);
        Time.timeScale = 0f;
        EnableAutoCamScripts(false);
        pausePanel.SetActive(true);
        ShowInterstitialAd();
    }

    public void ResumeGame()
    {
        SoundHandlerGameplay.instance.PlayAllEnvironmentSounds(true);
        Time.timeScale = 1f;
        EnableAutoCamScripts(true);
        pausePanel.SetActive(false);
    }

    public void Restart()
    {
        // From the complete panel the selection was already advanced, so it steps back to replay
        // the finished level.
        if (levelCompletePanel.activeSelf)
        {
            LevelSelectionManager.selectedLevelNumber--;
        }
        Time.timeScale = 1f;
        loadingImage.SetActive(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void BackToMenu ()
    {
        Time.timeScale = 1f;
        loadingImage.SetActive(true);
        SceneManager.LoadScene("MainMenu");
    } 

    /// <summary>
    /// Dismisses the objective shown by SetReferences and unfreezes the level, re-enabling the auto
    /// camera as well.
    /// </summary>
    public void ObjectiveOK()
    {
        Time.timeScale = 1f;
        EnableAutoCamScripts(true);
        levelObjective.SetActive(false);
    }

    void EnableAutoCamScripts(bool enable)
    {
       autoCam.GetComponent<AutoCam>().enabled = enable;
    }

     public void BuyNoAds()
    {
        ConsoliAds.Instance.BuyNoAds();
    }
}
