using UnityEngine;
using UnityEngine.UI;

public class btnmanage : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Both buttons forward to the shared DialogeManage instance.
    /// </summary>
    public void NextDialoge()
    {
        DialogeManage._instance.Next();
    }
    public void Skip()
    {
        DialogeManage._instance.Complete();
    }
    void OnEnable()
    {

    }
}
