/*
 * Drags a dropper image onto a target shadow and then animates drops falling from it. Dragging
 * shows the shadow, hides the hint hand and disables the neighbouring dropper's EventTrigger. On
 * drag end, that trigger comes back only if isPoint is set. Droper2Shadow sets isPoint true when a
 * collider leaves it and false when one enters. WaterDrop plays one drop. The shared
 * Droper2Shadow.dropCount counts finished drops, and once it reaches 4, the next press sends the
 * dropper home and shows the rotate button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class Droper2 : MonoBehaviour
{
    public static Droper2 instant;
    RectTransform rect;
    public static Vector3 ScndPos;
    public static bool isPoint;
    public Vector3 firstPos;
    public GameObject Shadow;
    public GameObject hand;
    public GameObject nabrDroper;
    public GameObject DroperSpark;

    public GameObject rotateButton;

    Vector3 DropPos;

    public void Awake()
    {
        instant = this;
        rect = GetComponent<RectTransform>();
        Shadow.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        ScndPos = Shadow.GetComponent<RectTransform>().position;
        firstPos =gameObject.GetComponent<RectTransform>().position;
        
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void OnUIDrag(BaseEventData eventData)
    {

    
        PointerEventData ped = eventData as PointerEventData;
        if (ped == null)
        {
            return;
        }

        nabrDroper.GetComponent<EventTrigger>().enabled=false;

        // GetChild(1) requires the neighbour to have at least two children.
        nabrDroper.transform.GetChild(1).transform.gameObject.SetActive(false);
        Shadow.SetActive(true);  
        hand.SetActive(false);
        Vector3 pos = rect.position;

        

            pos.x += ped.delta.x;
            pos.y += ped.delta.y;
        
            rect.position = pos;
       
    }

    public void OnUIEndDrag(BaseEventData eventData)
    {

        PointerEventData ped = eventData as PointerEventData;
        if (ped == null)
        {
            return;
        }
        if (isPoint)
        {
            nabrDroper.GetComponent<EventTrigger>().enabled=true;
           
        }
        
        
    }

    public void WaterDrop()
    {

        StartCoroutine(drop());
        // DropPos is set after StartCoroutine, but the coroutine waits 0.5 s before using it.
        DropPos=gameObject.transform.GetChild(2).gameObject.GetComponent<RectTransform>().position;
    }

     IEnumerator drop()
     {
         yield return new WaitForSeconds(0.5f);
         // Checked before any animation, so at a count of 4 or more no drop falls.
         if (Droper2Shadow.dropCount >= 4) {
            iTween.MoveTo(gameObject,firstPos ,1.0f);
            rotateButton.SetActive(true);
             yield break;
         }

         // Child 2 is the drop. fillAmount 1 makes it visible, and gravity scale 15 lets it fall
         // for 1.2 s.
         gameObject.transform.GetChild(2).gameObject.GetComponent<Image>().fillAmount =1;
         gameObject.transform.GetChild(2).gameObject.GetComponent<Rigidbody2D>().gravityScale = 15;

         yield return new WaitForSeconds(1.2f);

         gameObject.transform.GetChild(2).gameObject.GetComponent<Image>().fillAmount = 0;
         gameObject.transform.GetChild(2).gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
         // Freezing the drop and moving it back to DropPos, then releasing constraints 0.1 s
         // later, readies it for the next press.
         gameObject.transform.GetChild(2).gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
         DroperSpark.SetActive(true);
         if (!GetComponent<AudioSource>().isPlaying) {
           GetComponent<AudioSource>().Play();
         }
         gameObject.transform.GetChild(2).gameObject.GetComponent<RectTransform>().position = DropPos;

         yield return new WaitForSeconds(0.1f);
         gameObject.transform.GetChild(2).gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
         yield return new WaitForSeconds(0.8f);
         DroperSpark.SetActive(false);
         // Incremented only after the whole 2.6 s sequence (0.5 + 1.2 + 0.1 + 0.8). A press during
         // that time starts a second coroutine that sees the old count.
         Droper2Shadow.dropCount++;

         Debug.Log("Dorper COunt  " + Droper2Shadow.dropCount);
     }
}
