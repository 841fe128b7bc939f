/*
 * Shows and records the patient's name, age and gender. Start loads the saved data through
 * DataManager. If a name is already stored, it hides the input fields and shows the stored values
 * instead. Update keeps the save button visible while both fields have text or once anything is
 * stored. Save writes the fields only if no name was stored yet. Gender is kept as the string "1"
 * or "2", the dropdown index plus one.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataContainer : MonoBehaviour
{
    public static DataContainer instant;
    PlayerData data;

    public InputField NameFeild;
    public InputField age;
    public Dropdown GenderFeild;

    public Text Nametext;
    public Text AgeText;
    public Text GenderText;

    public Text BP;
    public Text Weight;

    public Text Diagnosis;
    public Text Prescription;

    public GameObject saveButton;

    bool canEnableSaveButton;
    void Start()
    {
        canEnableSaveButton=true;
        // Load returns null when the save file is missing. DataManager's Awake writes that file,
        // and Awake runs before Start for objects in the loaded scene.
        data = DataManager.Instance.Load();
        Debug.Log(data.Database.NAME);
        Debug.Log(data.Database.AGE);
        if (data.Database.NAME != string.Empty)
        {
            NameFeild.gameObject.SetActive(false);
            age.gameObject.SetActive(false);
            GenderFeild.gameObject.SetActive(false);
            Nametext.text = data.Database.NAME;
            AgeText.text = data.Database.AGE.ToString();

            // Any stored gender other than "1" or "2" is shown as MALE.
            if (data.Database.GENDER == "1" || data.Database.GENDER == "2")
            {
                if (data.Database.GENDER == "1")
                {
                    GenderText.text = "MALE";
                }
                if (data.Database.GENDER == "2")
                {
                    GenderText.text = "FEMALE";
                }
            }
            else
            {
                GenderText.text="MALE";
            }


        }

        GenderFeild.onValueChanged.AddListener((int a)=>
        {
            ValueChangeCheck();
        });

    }

    // Update is called once per frame
    void Update()
    {
        if (NameFeild.textComponent.text.ToString() == string.Empty || age.textComponent.text.ToString() == string.Empty)
        {
            saveButton.SetActive(false);
            // Data already holding a name or a non-zero age keeps the button visible even with
            // empty fields.
            if (data.Database.NAME != string.Empty || data.Database.AGE != 0)
            {
                saveButton.SetActive(true);
            }
        }
        else
        {
            saveButton.SetActive(true);
        }
    }



    public void ValueChangeCheck()
    {
        // Index 0 shows "Male" and index 1 shows "Female", in mixed case unlike Start. Other
        // indexes leave the text unchanged.
        if (GenderFeild.value == 0)
        {
            GenderText.text = "Male";
        }
        else if (GenderFeild.value == 1)
        {
            GenderText.text = "Female";
        }
    }

    public void Save()
    {
        
        // Once a name is stored, Save does nothing, so recorded details are not replaced from
        // here.
        if (data.Database.NAME != string.Empty)
        {
            return;
        }
        data.Database.NAME = NameFeild.text;
        // int.Parse throws a FormatException if the age text is not a whole number, and nothing is
        // saved in that case.
        data.Database.AGE = int.Parse(age.text);
        // Gender is stored as "1" for Male and "2" for Female, as Start reads it.
        data.Database.GENDER = (GenderFeild.value + 1).ToString();
        DataManager.Instance.Save(data);
    }

}
