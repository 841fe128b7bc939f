/*
 * Holds the shared patient report form as a singleton. Scene managers call SetAllFieldsText to
 * lock the inputs and fill the vitals from stored preferences, then write their own diagnosis text
 * and show the report object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReportManager : MonoBehaviour
{
    public InputField[] inputFields;
    public Dropdown genderDropDown;
    public static ReportManager instance;
    public GameObject report;
    public Text nameText;
    public Text bloodPressureText;
    public Text weightText, diagnoseText, prescriptionText, heightText;
    public GameObject saveBtn, saveBtnLevelComplete;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Locks the fields first and then fills them; a weight of 62 and a height of 150 read "62 KG"
    /// and "150CM".
    /// </summary>
    public void SetAllFieldsText()
    {
        SetAllFieldsUnInteractable();
        SetText(weightText, PlayerPrefsManager.Weight.ToString()+" KG");
        SetText(heightText, PlayerPrefsManager.Height.ToString()+"CM");
        SetText(bloodPressureText, "H: " + PlayerPrefsManager.BloodPressureHigh.ToString() + " L: " + PlayerPrefsManager.BloodPressureLow.ToString());
    }

    void SetText(Text textField,string text)
    {
        textField.text = text;
    }
    /// <summary>
    /// Every input field and the gender dropdown become read-only, so the player cannot edit the
    /// filled report.
    /// </summary>
    public void SetAllFieldsUnInteractable()
    {
        foreach (var item in inputFields)
        {
            item.interactable = false;
        }
        genderDropDown.interactable = false;
    }
}
