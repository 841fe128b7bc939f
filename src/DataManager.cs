/*
 * Keeps a single DataManager alive across scene loads and stores PlayerData as JSON in a text file
 * under persistentDataPath, named after the application identifier. Awake writes the inspector's
 * playerData as the first save only when no file exists yet. Save overwrites the whole file, and
 * Load reads it back or returns null if the file is missing.
 */
using System.IO;
using System;
using UnityEngine;

[Serializable]
public class PlayerData
{
    [Header("Player Values")]
    
    public int totalCoins;

    
    public int highestDistance;

    /// <summary>
    /// Patient details shown and saved by DataContainer.
    /// </summary>
    public DataBaseManager Database;



    [Header("Setting Values")]
   
    public SettingScript settingValues=new SettingScript();

}


[System.Serializable]
public class SettingScript
{
    public bool isMusicSoundOn;
    public bool iseffectSoundOn;


    /// <summary>
    /// Both sounds default to on for new data.
    /// </summary>
    public SettingScript()
    {
        isMusicSoundOn = true;
        iseffectSoundOn = true;
        
    }
    
}
[Serializable]
public class DataBaseManager
{
    public string NAME;
    public string GENDER;
    public string DAGNOSTICS;
    public string PRESCRIBED;
    public string TEST;
    public int AGE;
    public float BP;
    public float WEIGHT;
}
public class DataManager : MonoBehaviour
{
    static DataManager instance;

    public static DataManager Instance
    {
        get { return DataManager.instance; }
        set { DataManager.instance = value; }
    }
    public PlayerData playerData;

    private string path;

    void Awake()
    {

        path = Application.persistentDataPath + "/" + Application.identifier + ".txt";


        // The first instance survives scene loads, and a later duplicate destroys its own
        // GameObject.
        if (Instance == null)
        {

            DontDestroyOnLoad(this.gameObject);
            Instance = this;
        }

        else if (Instance != this)
        {
            Destroy(this.gameObject);
        }
        // Destroy takes effect at the end of the frame, so CreateSave still runs for a duplicate
        // and returns because the file already exists.
        CreateSave();

    }

    public void CreateSave()
    {
        // An existing file is never overwritten here, so earlier saves survive restarts.
        if (File.Exists(path))
            return;

        string json = JsonUtility.ToJson(playerData);
        File.WriteAllText(path, json);
        Debug.Log("File created");
    }

    public void Save(PlayerData data)
    {
        string json = JsonUtility.ToJson(data);
        File.WriteAllText(path, json);
    }

    public PlayerData Load()
    {
        if (File.Exists(path))
        {
            string json = File.ReadAllText(path);

            PlayerData sd = JsonUtility.FromJson<PlayerData>(json);

            return sd;
        }
        else
        {
            Debug.Log("No file is Saved");


        }
        return null;
    }

}
