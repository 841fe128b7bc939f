/*
 * Acts as the target outline for the dropper. When a 2D collider enters, it hides its image, plays
 * a sound, tweens the entering object onto its own position over one second, shows the drop button
 * and deactivates itself. It also sets Droper2.isPoint on enter and exit and resets the shared
 * dropCount in Start. WaterDrop makes child 0 fall and then puts it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Droper2Shadow : MonoBehaviour
{
    bool isCheck;
    GameObject Other;

    Vector3 DropPos;

    public GameObject Dropersound;
    public GameObject DroperSpark;
    public GameObject DropBtn;

    float time = 1.2f;

    /// <summary>
    /// Static, so it is shared with Droper2 and outlives this object. It is reset to 0 whenever a
    /// Droper2Shadow starts.
    /// </summary>
    public static int dropCount = 0;
    // Start is called before the first frame update
    void Start()
    {
        dropCount = 0;
        DropBtn.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        {
            Other = other.gameObject;
            Droper2.isPoint = false;
            GetComponent<Image>().enabled = false;
            Dropersound.GetComponent<AudioSource>().Play();
            iTween.MoveTo(Other,gameObject.GetComponent<RectTransform>().position ,1.0f);

            DropBtn.SetActive(true);
            // Deactivating ends further trigger callbacks, so the snap happens once.
            gameObject.SetActive(false);
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        Droper2.isPoint = true;
    }

    public void WaterDrop()
    {
        // Child 0's start position, where the drop is put back afterwards.
        DropPos = gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().position;
        StartCoroutine(drop());
    }

    IEnumerator drop()
    {
        yield return new WaitForSeconds(0.5f);
        gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
        gameObject.transform.GetChild(0).gameObject.GetComponent<Rigidbody2D>().gravityScale = 15;

        // The drop falls for time seconds (1.2) before being reset, making the whole sequence 0.5
        // + 1.2 + 0.1 + 0.8 = 2.6 s.
        yield return new WaitForSeconds(time);


        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 0;
        gameObject.transform.GetChild(0).gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
        // The freeze stops the fall while the drop is moved back, and the constraints are released
        // 0.1 s later.
        gameObject.transform.GetChild(0).gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        DroperSpark.SetActive(true);
        gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().position = DropPos;
        isCheck = false;
       
        yield return new WaitForSeconds(0.1f);
        gameObject.transform.GetChild(0).gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        yield return new WaitForSeconds(0.8f);
        DroperSpark.SetActive(false);
    }
}
