/*
 * Plays a two-speaker dialogue. Each Player has a portrait and an ordered array of lines, and Next
 * alternates turns, brightening and enlarging the speaker while darkening and shrinking the
 * listener. Line i is shown for player1, then for player2, and only then does the index advance.
 * When the current speaker has no line at the index, OnComplete fires. Start clears the text and
 * hides player2's portrait, then after one second shows the buttons and the first line.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DialogeManage : MonoBehaviour
{
    public Text textField;
    public Player player1;
    public Player player2;
    public Vector3 TalkScale;
    public Vector3 ListenScale;

    public GameObject Nextbtn;
    public GameObject skipbtn;
    public Sprite Player1Image;
    public Sprite Player2Image;
    /// <summary>
    /// 0 means player1 speaks on the next call and 1 means player2 does.
    /// </summary>
    private int playerTern;
    /// <summary>
    /// Shared index into both Dialoges arrays, advanced only at the end of player2's turn.
    /// </summary>
    private int currentDialoge;


    public UnityEvent start;
    public UnityEvent OnComplete;

    public static DialogeManage _instance;

    public Color normalColor = Color.white;
    public Color darkColor = Color.white;
    // Use this for initialization
    void Start()
    {

        textField.text =" ";
        _instance = this;
        Nextbtn.SetActive(false);
        skipbtn.SetActive(false);

        if (Player1Image != null && Player2Image != null)
        {
            player1.PlayerIcon.GetComponent<Image>().sprite = Player1Image;
            player2.PlayerIcon.GetComponent<Image>().sprite = Player2Image;
        }

       player2.PlayerIcon.gameObject.SetActive(false);

        start.AddListener(()=>empty());
        OnComplete.AddListener(()=>empty());
        playerTern = 0;
        currentDialoge = 0;
        start.Invoke();
        // Buttons stay hidden for the first second, and the first line appears at the same moment.
        Invoke("wait", 1f);
        Invoke("Next", 1f);
    }

    public void wait()
    {
        Nextbtn.SetActive(true);
        skipbtn.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void Next()
    {
        if (playerTern == 0)
        {
            if (!player1.PlayerIcon.gameObject.active)
            {
                player1.PlayerIcon.gameObject.active = true;
                
            }
            
             player1.PlayerIcon.color = normalColor;
            // Lerp with t 0.99 goes 99% of the way from this object's scale to the target. For
            // example, from (1,1,1) toward (1.2,1.2,1.2) it gives 1.198 on each axis.
            player1.PlayerIcon.gameObject.transform.localScale = Vector3.Lerp(transform.localScale, TalkScale, 0.99f);
            player2.PlayerIcon.color = darkColor;
            player2.PlayerIcon.gameObject.transform.localScale = Vector3.Lerp(transform.localScale, ListenScale, 0.99f);
            
            // With 3 lines, the call at currentDialoge 3 fires OnComplete. playerTern still flips
            // to 1, so a further Next goes to player2.
            if (player1.Dialoges.Length <= currentDialoge)
            {
                Complete();
            }
            else
                textField.text = player1.Dialoges[currentDialoge];
            playerTern = 1;


        }
        else
        {
          player1.PlayerIcon.color = darkColor;
            player1.PlayerIcon.gameObject.transform.localScale = Vector3.Lerp(transform.localScale, ListenScale, 0.99f);
            // On player2's first turn, the portrait is only revealed. Neither playerTern nor
            // currentDialoge changes, so the delayed Next gives player2 the same line index
            // player1 just used.
            if (!player2.PlayerIcon.gameObject.active)
            {
                textField.text = " ";
                player2.PlayerIcon.gameObject.SetActive(true);
                Nextbtn.SetActive(false);
                skipbtn.SetActive(false);
                Invoke("wait", 1f);  Invoke("Next", 1f);
            }else
            {
            player2.PlayerIcon.color = normalColor;
            player2.PlayerIcon.gameObject.transform.localScale = Vector3.Lerp(transform.localScale, TalkScale, 0.99f);

           
            
            if (player2.Dialoges.Length <= currentDialoge)
            {
                Complete();
            }
            else
                textField.text = player2.Dialoges[currentDialoge];

            currentDialoge++;
            playerTern = 0;
            }
        }

    }

    /// <summary>
    /// Goes through the static _instance, so it fires the event of whichever DialogeManage ran
    /// Start last.
    /// </summary>
    public void Complete()
    {
        _instance.OnComplete.Invoke();
    }

    public void OnNext()
    {
        _instance.Next();
    }
    void empty()
    {

    }
}

/// <summary>
/// One speaker's portrait and lines. Dialoges[i] is followed by the other speaker's Dialoges[i].
/// </summary>
[System.Serializable]
public class Player
{
    public Image PlayerIcon;
    public string[] Dialoges;
}
