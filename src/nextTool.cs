using UnityEngine;
using UnityEngine.UI;

public class nextTool : MonoBehaviour {


    public GameObject Next;
    public GameObject Previous;

    public static bool toothbrush;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Requires all 16 yellow teeth to be removed and the toothbrush flag to be set. Until test
        // resets the counter, Invoke is queued again on every frame; test cancels the rest.
        if (yelloTeethCheck.Counter == 16 && toothbrush==true)
        {
            Invoke("test", 0.5f);
        }
	}

    void test()
    {
        this.Next.SetActive(true);
        this.Previous.SetActive(false);
        yelloTeethCheck.Counter = 0;
        CancelInvoke();
        UIManager.Instant.ObjectivePanel.SetActive(true);
        UIManager.Instant.ObjText.text = "Thats done.\n We need to administer an anasthesia so we can progress with the tooth extraction.";
    }
}
