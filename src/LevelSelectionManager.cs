/*
 * Sets up the level selection screen. It unlocks the first N level buttons from the stored count,
 * or from a test override, and remembers the chosen level in a static field before loading the
 * gameplay scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionManager : MonoBehaviour
{
    public GameObject levelSelectionPanel;
    public GameObject mainMenuPanel;
    public GameObject loadingImage;
    public Sprite levelUnlockSprite;
    public GameObject[] levels;
    public Slider slider;
     /// <summary>
     /// Static, so the chosen number carries over into the Gameplay scene after the load.
     /// </summary>
     public static int selectedLevelNumber;
    private int unlockedLevels;

    [Header("UnlockTest")]
    public bool canUnlock;
    public int unlockHowManyLevels;
    private bool isPlayButtonClicked;

    void Awake()
    {
        isPlayButtonClicked = false;
        // Test override: when canUnlock is set, the stored count is replaced before it is read.
        if(canUnlock)PlayerPrefsManager.UnlockedLevels = unlockHowManyLevels;
        unlockedLevels = PlayerPrefsManager.UnlockedLevels;
        UnlockLevels(unlockedLevels);
    }

    void UnlockLevels(int unlockedLevels)
    {
        // Unlocks indices 0 to count−1; a stored count of 3 enables levels[0] to levels[2], and a
        // count above levels.Length throws.
        for (int i = 0; i < unlockedLevels; i++)
        {
            levels[i].GetComponent<Image>().sprite = levelUnlockSprite;
            levels[i].GetComponent<Button>().interactable = true;
        }
    }
    public void LoadLevel(int selectedLevel)
    {
        selectedLevelNumber = selectedLevel;
        StartCoroutine(LoadL());
    }

    IEnumerator LoadL()
    {
        loadingImage.SetActive(true);
        // The loading image is shown first; the load is not awaited, because the coroutine yields
        // only once.
        SceneManager.LoadSceneAsync("Gameplay");
        
        yield return null;
    }

    public void BackToMain()
    {
        ConsoliAds.Instance.ShowMidAd1();
        levelSelectionPanel.SetActive(false);
        mainMenuPanel.SetActive(true);
    }
}
