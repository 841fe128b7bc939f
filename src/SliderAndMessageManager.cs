/*
 * Holds shared references to a fill slider and a message panel with its text, reachable through
 * the first instance created.
 */
using UnityEngine;
using UnityEngine.UI;
public class SliderAndMessageManager : MonoBehaviour
{

    public static SliderAndMessageManager instance;
    public Slider fillSlider;
    public GameObject message;
    public Text messageText;

    void Awake()
    {
        MakeSingleton();
    }

    void MakeSingleton()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
