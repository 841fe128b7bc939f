/*
 * Controls the main menu. On start it shows ads, can clear all preferences and plays the menu
 * music through SoundManager. Each frame on Android it watches the Escape key to open an exit
 * dialogue with a delayed ad, and its buttons switch panels, quit, open links or forward to the ad
 * service.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{

	public AudioClip mainMenuMusicClip;
	public GameObject LevelSelectionPanel, mainMenuPanel,exitDialogue;
	public bool clearPreferences;
	AsyncOperation async;
	public bool canShowExitAd = true;
	void Start ()
	{
		ConsoliAds.Instance.ShowBannerAd(true);
		ConsoliAds.Instance.ShowScreenSelectionAd();
		// Deletes every stored preference, including unlocked levels and settings, when the flag
		// is set in the inspector.
		if (clearPreferences) PlayerPrefs.DeleteAll ();

		SoundManager.instance.musicSource.clip = mainMenuMusicClip;
		SoundManager.instance.musicSource.Play ();
	}
	void LoadScene()
	{
	}
	public void ExitNoButtonClick()
    {
		canShowExitAd = true;
		exitDialogue.SetActive(false);
    }
	
	public void ExitYesButtonClick()
    {
		Application.Quit();
    }
	// Update is called once per frame
	void Update ()
	{
		CheckIfExitClicked();
	}
	void CheckIfExitClicked()
    {
		if (Application.platform == RuntimePlatform.Android)
		{
			// GetKey is true on every frame the key is held, so several ShowExitAd calls can be
			// queued before the first one runs.
			if (Input.GetKey(KeyCode.Escape))
			{
					if (canShowExitAd)
					{
						exitDialogue.SetActive(true);
						Invoke("ShowExitAd", 0.2f);
					}
			}
		}
	}

	/// <summary>
	/// The first queued call shows the ad and clears the flag; any later call finds the flag false
	/// and cancels the pending invokes. Choosing No sets the flag again.
	/// </summary>
	void ShowExitAd()
    {
		if (canShowExitAd)
		{
			ConsoliAds.Instance.ShowScreenSelectionAd();
			canShowExitAd = false;
		}
		else
		{
			CancelInvoke();
		}
    }
	public void Play()
	{

		ConsoliAds.Instance.ShowMidAd1();
		mainMenuPanel.SetActive(false);
		LevelSelectionPanel.SetActive(true);
	}
	public void OpenLink(string url)
	{
		Application.OpenURL(url);
	}

    public void PlaySingle(AudioClip clip)
    {
		SoundManager.instance.PlaySingle(clip);
    }

	public void ShowSS()
    {
		ConsoliAds.Instance.ShowScreenSelectionAd();
    }
	public void ShowMid()
    {
		ConsoliAds.Instance.ShowMidAd1();
    }
	public void BuyNoAds()
    {
		ConsoliAds.Instance.BuyNoAds();
    }
}
