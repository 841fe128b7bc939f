/*
 * Static wrapper around PlayerPrefs that gives each stored value a typed property with a fixed key
 * and a default. The scene managers and report read the measured vitals from here, and level
 * selection reads and writes the unlock count.
 */
using UnityEngine;

public static class PlayerPrefsManager
{

    public static int UnlockedLevels
    {
        get
        {
            // Defaults to 1, so on a fresh install only the first level button is unlocked.
            return PlayerPrefs.GetInt("UnlockedLevels",1);
        }
        set
        {
            PlayerPrefs.SetInt("UnlockedLevels", value);
        }
    }

    public static float Weight
    {
        get
        {
            // Weight and Height are floats that default to 0 until a module stores a value.
            return PlayerPrefs.GetFloat("Weight", 0);
        }
        set
        {
            PlayerPrefs.SetFloat("Weight", value);
        }
    }

    public static float Height
    {
        get
        {
            return PlayerPrefs.GetFloat("Height", 0);
        }
        set
        {
            PlayerPrefs.SetFloat("Height", value);
        }
    }

    public static int BloodPressureLow
    {
        get
        {
            return PlayerPrefs.GetInt("BloodPressureLow", 0);
        }
        set
        {
            PlayerPrefs.SetInt("BloodPressureLow", value);
        }
    }
    public static int BloodPressureHigh
    {
        get
        {
            return PlayerPrefs.GetInt("BloodPressureHigh", 0);
        }
        set
        {
            PlayerPrefs.SetInt("BloodPressureHigh", value);
        }
    }

    public static string BloodGroup
    {
        get
        {
            // Returns "A" when no blood group has been stored.
            return PlayerPrefs.GetString("BloodGroup", "A");
        }
        set
        {
            PlayerPrefs.SetString("BloodGroup", value);
        }
    }

    public static int IsMusicOn
    {
        get
        {
            // The music and sound settings are int flags stored as 0 or 1 rather than bools, and
            // both default to 0.
            return PlayerPrefs.GetInt("IsMusicOn", 0);
        }
        set
        {
            PlayerPrefs.SetInt("IsMusicOn", value);
        }
    }

    public static int IsSoundOn
    {
        get
        {
            return PlayerPrefs.GetInt("IsSoundOn", 0);
        }
        set
        {
            PlayerPrefs.SetInt("IsSoundOn", value);
        }
    }

    public static int RatingCount
    {
        get
        {
            return PlayerPrefs.GetInt("RatingCount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RatingCount", value);
        }
    }
}
