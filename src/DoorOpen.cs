/*
 * Opens a door when any 3D collider enters its trigger. iTween rotates the object to the Euler
 * angles (Px, Py, Pz) over one second, and listed objects are switched on or off.
 */
using DG.Tweening;
using UnityEngine;
/// <summary>
/// Inspector lists, copied in Start, of objects to activate and deactivate on opening.
/// </summary>
[System.Serializable]
public class ThingstoOnOff
{
    public GameObject[] On;
    public GameObject[] Off;
}
public class DoorOpen : MonoBehaviour
{
    public ThingstoOnOff _ThingstoOnOff;

    GameObject[] On;
    GameObject[] Off;

    public float Px;
    public float Py = 90;
    public float Pz;

    private Vector3 OpenPos;

    // Start is called before the first frame update
    void Start()
    {
        On = _ThingstoOnOff.On;
        Off = _ThingstoOnOff.Off;

        OpenPos = new Vector3(Px, Py, Pz);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter()
    {
        iTween.RotateTo(gameObject, OpenPos, 1.0f);
        for (int i = 0; i < On.Length; i++)
        {
            On[i].SetActive(true);
        }
        for (int i = 0; i < Off.Length; i++)
        {
            Off[i].SetActive(false);
        }
    }
}
