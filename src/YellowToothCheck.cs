/*
 * Watches a set of teeth and shows the Next button once every one of them has faded out. Start
 * treats all children except the last two as teeth. checkTooth polls them every half second and
 * counts a tooth as done when the alpha of its first child's Image reaches 0. Done teeth go into a
 * list without repeats; when its size matches the tooth count, the buttons are swapped and the
 * coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YellowToothCheck : MonoBehaviour
{

    public GameObject[] YellowTeeth;
    public GameObject Next;
    public GameObject Previous;

    private int Count;

    private List<Image> DiableYellowTeethList = new List<Image>();

    // Use this for initialization
    void Start()
    {
        // The last two children are left out; for example, 18 children give 16 teeth.
        YellowTeeth = new GameObject[gameObject.transform.childCount - 2];

        for (int i = 0; i < transform.childCount - 2; i++)
        {
            YellowTeeth[i] = transform.GetChild(i).gameObject;
        }
        StartCoroutine(checkTooth());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator checkTooth()
    {
        while (true)
        {
            foreach (var item in YellowTeeth)
            {

                // A tooth counts as done when its first child's Image is fully transparent. The
                // list stores the tooth's own Image, so each tooth needs an Image component.
                if (item.transform.GetChild(0).GetComponent<Image>().color.a <= 0)
                {

                    if (DiableYellowTeethList.Count == 0)
                    {
                        DiableYellowTeethList.Add(item.GetComponent<Image>());
                        Debug.Log("I am here trying to add");

                    }
                    else
                    {
                        bool isNewTooth = true;
                        // The linear search by GameObject adds each tooth at most once, so the
                        // count equals the number of distinct faded teeth.
                        for (int i = 0; i < DiableYellowTeethList.Count; i++)
                        {
                            if (DiableYellowTeethList[i].gameObject == item)
                            {
                                Debug.Log("Trying to Compaire here with bool True");

                                isNewTooth = false;
                            }
                        }
                        if (isNewTooth == true)
                        {
                            DiableYellowTeethList.Add(item.GetComponent<Image>());
                            isNewTooth = true;
                        }
                    }



                    // When every tooth is faded, the Next button is shown, the Previous button is
                    // hidden and the check ends.
                    if (DiableYellowTeethList.Count == YellowTeeth.Length)
                    {
                        Next.SetActive(true);
                        Previous.SetActive(false);
                        yield break;
                    }
                }
            }
            // Poll interval, so a tooth can take up to half a second to register after it fades.
            yield return new WaitForSeconds(0.5f);
        }
    }



}
