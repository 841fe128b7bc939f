using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DisablProperties : MonoBehaviour
{

    public bool ischeck;
    public GameObject Next;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Alpha is never below 0 unless something pushes it past zero; at that point the object is
        // removed and, if ischeck, Next is shown.
        if (gameObject.GetComponent<Image>().color.a < 0)
        {
            gameObject.GetComponent<Collider2D>().enabled = false;
            gameObject.GetComponent<DisablProperties>().enabled = false;
            Destroy(gameObject);

            if (ischeck)
            {
                Next.SetActive(true);
            }
        }
    }

}
