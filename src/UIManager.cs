/*
 * Handles the level-flow UI: pausing and resuming, the level complete and fail panels, the
 * objective panel and scene loads. Time.timeScale and AudioListener.volume act as the global pause
 * switches. Complete and Fail wait three seconds, freeze time, swap the gameplay sound for a
 * result sound and show their panel. Every scene-changing button restores time scale and volume
 * first, so the next scene does not start frozen or muted. objNum counts objectives and is
 * reported to analytics at start and on each OK press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so other scripts' Awake methods in the same scene run before it is assigned.
    /// </summary>
    public static UIManager Instant = null;
    public static int AdCounter;
    public GameObject LvlCompletePanel;
    public GameObject LvlFailPanel;
    public GameObject   ObjectivePanel;
    public GameObject   OkBtn;
    public GameObject  PausePanel;
    public GameObject GPSound;
    public GameObject LvlFailSound;
    public GameObject LvlCompleteSOund;
    public GameObject LastFade;
    public GameObject RateUs;

    public Text         ObjText;

    private float levelEndDelay;

    private float TimeLevelStarted;
    private float levelProgressoinTime;

    private int objNum;


    void Start()
    {
        Instant = this;
        objNum++;
        // Creates the rate-us flag with 0 the first time the game runs; _RateUs later sets it to
        // 1.
        if (!PlayerPrefs.HasKey("rateus"))
        {
            if (!PlayerPrefs.HasKey("rateus"))
                PlayerPrefs.SetInt("rateus", 0);
            Debug.Log("Rate Use Counter    " + PlayerPrefs.GetInt("rateus"));
        }
        // realtimeSinceStartup keeps counting while timeScale is 0, so paused time is included in
        // these values.
        TimeLevelStarted = Time.realtimeSinceStartup;

        levelProgressoinTime = TimeLevelStarted;
          
        
        LanletraAnalyticsManager.reportGeneralEvent(objNum.ToString());
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void Level_Complete()
    {
        StartCoroutine(Complete());
    }
    public void OkbtnPress()
    {
        Time.timeScale = 1;
        // The OK button's parent holds the panel's Animator, which is enabled and told to play Off
        // before PanelOff hides the panel.
        OkBtn.transform.parent.transform.GetComponent<Animator>().enabled = true;
        OkBtn.transform.parent.transform.GetComponent<Animator>().SetTrigger("Off");
        StartCoroutine(PanelOff());
        objNum++;
        levelProgressoinTime = Time.realtimeSinceStartup;
        LanletraAnalyticsManager.reportGeneralEvent(objNum.ToString());
    }
    public void PauseBtn()
    {
        Time.timeScale = 0;
        PausePanel.SetActive(true);
        AudioListener.volume = 0;
    }
    public void Level_Fail()
    {
        StartCoroutine(Fail());
    }

    public void _RateUs()
    {
        Application.OpenURL("market://details?id=com.example.dentist.hospital.er.emergency.doctor");
        PlayerPrefs.SetInt("rateus", 1);
    }
    IEnumerator Complete()
    {

        // WaitForSeconds uses scaled time, so if time is already frozen the result panel does not
        // appear until time runs again.
        yield return new WaitForSeconds(3);
        Time.timeScale = 0;
        LvlCompleteSOund.GetComponent<AudioSource>().Play();
        GPSound.GetComponent<AudioSource>().Stop();

        LvlCompletePanel.SetActive(true);
        // Advances the saved level counter; a missing key reads as 0, so the first completion
        // stores 1.
        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);


    }
    public void Restart()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        // Reloads the scene that is currently loaded, by its index.
        Application.LoadLevel(Application.loadedLevel);

    }
    public void Home()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.LoadLevel("Home");

    }
    public void LevelSelection(string LevelName)
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.LoadLevel(LevelName);
    }
    public void Resume()
    {
        PausePanel.SetActive(false);
        Time.timeScale = 1;
        AudioListener.volume = 1;
    }
    IEnumerator Fail()
    {

        yield return new WaitForSeconds(3);
        Time.timeScale = 0;
        LvlFailSound.GetComponent<AudioSource>().Play();
        GPSound.GetComponent<AudioSource>().Stop();

        LvlFailPanel.SetActive(true);
    }
    IEnumerator PanelOff()
    {
        // timeScale was set to 1 in OkbtnPress, so this 0.5 s wait lets the Off animation play
        // before the panel is hidden.
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1;
        ObjectivePanel.SetActive(false);
    }
    public void TimeScale(int time)
    {
        Time.timeScale = time;
    }
    public void ProgressEnd()
    {
        StartCoroutine(GPEND());

    }
    IEnumerator GPEND()
    {
        yield return new WaitForSeconds(1);

    }
    public void LevelEndDelay(float delay)
    {
        levelEndDelay = delay;
        ObjectivePanel.SetActive(false);
        StartCoroutine(LevelEnd());
    }
    IEnumerator LevelEnd()
    {
        // The field is read when the coroutine starts, which happens right after LevelEndDelay
        // stores it.
        yield return new WaitForSeconds(levelEndDelay);
        LastFade.SetActive(true);
    }

    public void ShowAd()
    {
    }

    public void Show_MidAd()
    {
    }

}
