/*
 * Shows a splash sprite at start, then a coroutine waits five seconds, asks the wrapper to show a
 * splash ad, waits five more and loads the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartAppSplash : MonoBehaviour
{
    [Header("Splash Background Settings")]
    public Image SplashUI;
    public Sprite BG_Splash;

    public StartAppStandAloneWrapper startAppWrapper;

    // Use this for initialization
    void Start()
    {
        SplashUI.sprite = BG_Splash; //Assign a sprite to the UIScreen
        StartCoroutine(SplashCoroutine());
    }

    IEnumerator SplashCoroutine()
    {
        yield return new WaitForSeconds(5);
        startAppWrapper.ShowSplashAd();
        

        
        // This wait starts after the ad call, so the scene changes about ten seconds after Start.
        yield return new WaitForSeconds(5);
        startAppWrapper.LoadNextScene();
        
    }
}
