/*
 * Destroys its yellow-tooth image once the alpha falls below 0.1 and increments the static
 * Counter, which other scripts read and reset. Destroy only takes effect after the current Update,
 * so the rest of this block still runs; with ischeck set, the parent's 2D collider is turned off
 * too.
 */
using UnityEngine;

public class yelloTeethCheck : MonoBehaviour
{
    public static int Counter;
    public bool ischeck;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.GetComponent<UnityEngine.UI.Image>().color.a < 0.1f)
        {
            Destroy(gameObject);

            Counter++;
            Debug.Log("Yellow Teeth Counter" + Counter);
            if (ischeck)
            {
                gameObject.transform.parent.transform.GetComponent<Collider2D>().enabled = false;
            }

        }
    }
}
