// Stand-in for the StartApp ad SDK's wrapper: the splash ad is logged, not shown.
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartAppStandAloneWrapper : MonoBehaviour
{
    public void ShowSplashAd() => Debug.Log("StartApp: ShowSplashAd");

    /// <summary>Loads the next scene in build order.</summary>
    public void LoadNextScene() => SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
}
