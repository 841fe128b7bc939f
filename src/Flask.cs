/*
 * Reacts to tools dropped on the flask. The injection is snapped into a pose, shows its blood drop
 * for two seconds and is returned, after which the blood and the dropper become usable. The
 * dropper is snapped into place and releases a physics drop. Tools are matched by name, and each
 * loses its drag and collider on arrival, so it triggers once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Flask : MonoBehaviour
{
    BloodGroupManager bloodGroupManager;
    GameObject injection;
    GameObject dropper;
    GameObject drop;
    public Transform injectionPosition;
    public Image flaskImage;
    public Image bloodDrop;
    public Image greenDrop;
    public Image dropParticle;
    public float fillingSpeed = 5;

    private void Start()
    {
        bloodGroupManager = BloodGroupManager.instance;
        injection = BloodGroupManager.instance.Injection;
        dropper = BloodGroupManager.instance.Dropper;
        drop = BloodGroupManager.instance.drop;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Injection"))
        {
            bloodGroupManager.DisableCurrentAnimation();
            other.gameObject.GetComponent<MoveWithMouse>().ResetScale();

            other.gameObject.GetComponent<MoveWithMouse>().enabled = false;
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine("InjectBlood");
        }

        if (other.gameObject.name.Contains("Dropper"))
        {
            bloodGroupManager.DisableCurrentAnimation();
            other.gameObject.GetComponent<MoveWithMouse>().ResetScale();

            other.gameObject.GetComponent<MoveWithMouse>().enabled = false;
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            DropDroplet();
        }
    }

    IEnumerator InjectBlood()
    {
        injection.transform.position = injectionPosition.transform.position;
        injection.transform.rotation = injectionPosition.transform.rotation;
        injection.GetComponent<Animator>().SetBool("fillinjection", false);
        bloodDrop.gameObject.SetActive(true);
        injection.GetComponent<Animator>().enabled = false;

        // The injection holds the pose for 2 seconds before ResetPositions sends both tools back.
        yield return new WaitForSeconds(2.0f);

        BloodGroupManager.instance.ResetPositions();
        InjectionFilled();
    }

    void InjectionFilled()
    {
        BloodGroupManager.instance.EnableNextAnimation();
        // Opens the dropper stage: the blood gets its collider, and the dropper's Image can
        // receive pointer raycasts.
        BloodGroupManager.instance.blood.GetComponent<BoxCollider2D>().enabled = true;
        BloodGroupManager.instance.Dropper.GetComponent<Image>().raycastTarget = true;
    }

    void DropDroplet()
    {
        greenDrop.gameObject.SetActive(true);
        // Turning off isKinematic hands the drop to the 2D physics engine, which then moves it.
        drop.GetComponent<Rigidbody2D>().isKinematic = false;
        dropper.transform.position = injectionPosition.transform.position;
        dropper.transform.rotation = injectionPosition.transform.rotation;
    }
}
