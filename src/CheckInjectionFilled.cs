/*
 * Forwards InsertInjection to the BloodHand set in the Inspector.
 */
using UnityEngine;

public class CheckInjectionFilled : MonoBehaviour
{
    [SerializeField]
    private BloodHand bloodHand;

    public void InsertInjection()
    {
        bloodHand.InsertInjection();
    }

}
