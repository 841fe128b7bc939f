using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageFade : MonoBehaviour {

    public Image image;
    public float fadeTime = 2.0f;
    public float waitBeforeFade = 1.5f;

    /// <summary>
    /// The image shows fully again and the fade restarts each time the object is enabled.
    /// </summary>
    private void OnEnable()
    {
        image.canvasRenderer.SetAlpha(1);
        StartCoroutine("FadeInOutRoutine");
    }

    IEnumerator FadeInOutRoutine()
    {
        // The image is deactivated fadeTime seconds after the fade starts; with the defaults, that
        // is 2 s into a 3 s fade.
        yield return new WaitForSeconds(waitBeforeFade);
        FadeOut();

        yield return new WaitForSeconds(fadeTime);
        gameObject.SetActive(false);
    }

    void FadeIn()
    {
        image.CrossFadeAlpha(1, 1.5f, false);
    }

    void FadeOut()
    {
        image.CrossFadeAlpha(0, 3f, false);
    }

}
