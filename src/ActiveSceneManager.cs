/*
 * Keeps a static reference to the first instance that wakes, plus a public slot holding the
 * level's current scene manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ActiveSceneManager : MonoBehaviour
{

    public static ActiveSceneManager instance;
    public CustomSceneManager currentScene;
    // Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

}
