/*
 * Base for the per-level scene managers: it stores the level type and passes level completion on
 * to the game manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class CustomSceneManager : MonoBehaviour
{
    public CurrentLevelType levelType;

    void LevelComplete()
    {
        SchoolDoctorGameManager.instance.LevelComplete();
    }
}
