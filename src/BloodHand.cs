/*
 * Handles the injection reaching the hand. The hand's trigger snaps the dragged injection into
 * place and starts its fill animation, and InsertInjection later hands control back so the syringe
 * can be taken to the flask. The hand's collider is switched off on first contact, so this happens
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodHand : MonoBehaviour
{
    GameObject injection;
    public Transform injectionPosition;
    public Image injectionFill;
    public float fillingSpeed = 5;

    private void Start()
    {
        injection = BloodGroupManager.instance.Injection;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Injection"))
        {
            BloodGroupManager.instance.animations[BloodGroupManager.instance.animationIndex].SetActive(false);
            // Disabling both colliders and the drag stops further triggers while the syringe
            // fills.
            GetComponent<BoxCollider2D>().enabled = false;

            other.gameObject.GetComponent<MoveWithMouse>().enabled = false;
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;

            injection.transform.position = injectionPosition.transform.position;
            injection.transform.rotation = injectionPosition.transform.rotation;
            other.gameObject.GetComponent<Animator>().enabled = true;
            injection.GetComponent<Animator>().SetBool("fillinjection", true);
        }
    }

    public void InsertInjection()
    {
        InjectionFilled();
    }

    void InjectionFilled()
    {
        BloodGroupManager.instance.EnableNextAnimation();
        // Enabling the flask's collider lets Flask react when the syringe is dropped on it.
        BloodGroupManager.instance.flask.GetComponent<BoxCollider2D>().enabled = true;
        injection.GetComponent<MoveWithMouse>().enabled = true;
        injection.GetComponent<BoxCollider2D>().enabled = true;
    }
}
