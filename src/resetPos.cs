using UnityEngine;

public class resetPos : MonoBehaviour {

    public GameObject Btn1;
    public GameObject btn2;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Any 2D trigger entering this collider hides both buttons.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        Btn1.SetActive(false);
        btn2.SetActive(false);
    }

}
