using UnityEngine.UI;
using UnityEngine;

public class timming : MonoBehaviour
{

    public static timming instance;
    public Slider TimeSlider;

    float   minutes;
    float   hours;
    float   seconds;
    public static int         secondsLeft;
    public static bool minustime;
    bool fail;

    public float count = 100f;
    // Use this for initialization
    void Awake()
    {

    }

    void Start()
    {
        instance = this;
        minustime = false;
        instance = this;
        TimeSlider.maxValue = count;
    }

    void Update()
    {
        // The countdown uses scaled time, so it stops while timeScale is 0.
        count -= Time.deltaTime;

        secondsLeft = (int)count;

        TimeSlider.value = count;

        // The cast truncates toward zero, so secondsLeft is 0 for any count between -1 and 1. LevelFailed is
        // called once in that window, as fail is then set.
        if (secondsLeft == 0 && !fail)
        {
            fail = true;
            Debug.Log("Level Failed For Time Over");
            SchoolDoctorGameManager.instance.LevelFailed();
        }
    }

    /// <summary>
    /// With count = 150: minutes is 2.5, seconds is 30.
    /// </summary>
    void CalculateTime()
    {
        minutes = count / 60;
        hours = minutes / 60;

        seconds = count % 60;
    }

    public void TimeToAssign(float time)
    {
        count = time;

    }
}
