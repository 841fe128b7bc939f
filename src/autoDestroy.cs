using UnityEngine;

public class autoDestroy : MonoBehaviour
{
    public float time = 2;
    /// <summary>
    /// Destroys this object `time` seconds after Start; the default is 2 seconds.
    /// </summary>
    void Start()
    {
        Invoke("Off", time);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Off()
    {
        Destroy(this.gameObject);
    }
}
