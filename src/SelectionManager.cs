/*
 * Cycles a character's look through a list of textures with Left and Right buttons and locks each
 * entry behind a flag that a rewarded video can set. currentTextureIndex is the shared cursor. The
 * button handlers wrap it around the active list. ChangeTextures applies either one texture to one
 * material or a texture set across several materials. LockUnlock then shows the Next button for an
 * unlocked entry, or the locked canvas and video button otherwise. Start resets the cursor and
 * requests a rewarded video, and OnEnable refreshes the lock state.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SelectionManager : MonoBehaviour {

    public bool canLockCharacter;

    public bool changeMultipleTextures;
    public bool changeTexture;
    public bool changeMesh;

    public Material materialToChange;
    public Mesh meshToChange;
    public List<Texture> texturesToChange;

    [Header("Multiple Textures")]
    public Textures[] multipleTexturesToChange;
    public Material[] materialsToChange;

    [Header("Character Locking")]
    public GameObject lockedCanvas;
    public GameObject watchVideoButton;
    public GameObject nextButton;
    public GameObject noVideoPanel;
    /// <summary>
    /// Indexed by currentTextureIndex, where 1 means unlocked and any other value locked. It needs
    /// at least as many entries as the active texture list.
    /// </summary>
    public int[] unlockedCharacters;

    private int currentTextureIndex;
    private int totalMultipleTextures;

    void OnEnable()
    {
        LockUnlock();
    }
    void Start()
    {
        InitializeValues();
    }

    void InitializeValues()
    {
        ConsoliAds.Instance.LoadRewardedVideo();
        currentTextureIndex = 0;
        // The number of target materials sets how many slots of each texture set are applied, so
        // every Textures entry needs at least this many textures.
        totalMultipleTextures = materialsToChange.Length;

        LockUnlock();
    }
    void EnableNativeAds()
    {
    }

    /// <summary>
    /// Only the strings "Left" and "Right" do anything; any other name is ignored.
    /// </summary>
    public void ButtonPressed(string buttonName)
    {
        switch (buttonName)
        {
            case "Left":
                {
                    LeftButtonPressed();
                    break;
                }
            case "Right":
                {
                    RightButtonPressed();
                    break;
                }
            default:
                break;
        }

    }


    void ChangeSingleTexture()
    {
        materialToChange.mainTexture = texturesToChange[currentTextureIndex];
    }

    void ChangeMultipleTextures()
    {
        for (int j = 0; j < totalMultipleTextures; j++)
        {
            // Slot j of the selected texture set goes to material j.
            materialsToChange[j].mainTexture = multipleTexturesToChange[currentTextureIndex].texture[j];
        }
    }

    void ChangeTextures()
    {
        if (changeMultipleTextures)
        {
            ChangeMultipleTextures();
        }
        else
        {
            ChangeSingleTexture();
        }
        // The lock state is refreshed after every change, so the buttons match the entry now
        // shown.
        LockUnlock();
    }


    void LeftButtonPressed()
    {
        if (currentTextureIndex > 0)
            currentTextureIndex--;
        else
        {
            print(materialsToChange.Length);
            // Wraps from the first entry to the last one of whichever list is active; for example,
            // with 4 textures, index 0 becomes 3.
            currentTextureIndex = changeMultipleTextures ? multipleTexturesToChange.Length - 1 : texturesToChange.Count - 1;
        }


        ChangeTextures();
    }
    void RightButtonPressed()
    {
        // Moving past the last entry wraps to 0; for example, with 4 textures, index 3 becomes 0.
        int lastIndex = changeMultipleTextures ? multipleTexturesToChange.Length - 1 : texturesToChange.Count - 1;
        if (currentTextureIndex < lastIndex)
        {
            currentTextureIndex++;
        }
        else
            currentTextureIndex = 0;

        ChangeTextures();
    }

    void LockUnlock()
    {        
        if (unlockedCharacters[currentTextureIndex] == 1)
        {
            UnlockObject(true);
        }
        else
        {
            UnlockObject(false);
        }
    }

    void UnlockObject(bool unlocked)
    {
        nextButton.SetActive(unlocked);
        watchVideoButton.SetActive(!unlocked);
        lockedCanvas.SetActive(!unlocked);
    }

    public void WatchVideo()
    {
        if (ConsoliAds.Instance.isRewardedAdAvailable())
        {
            ConsoliAds.Instance.ShowRewardedVideoAd();
            ConsoliAds.Instance.LoadRewardedVideo();
            // The current entry is unlocked as soon as the ad call returns, and the next rewarded
            // video has already been requested on the line before.
            unlockedCharacters[currentTextureIndex] = 1;
            UnlockObject(true);
        }
        else
        {
            // With no ad ready, the entry stays locked and a notice panel is shown instead.
            noVideoPanel.SetActive(true);
        }
    }
    public void ShowAd()
    {
        ConsoliAds.Instance.ShowMidAd2();
    }

    [Serializable]
    public class Textures
    {
        public Texture[] texture;
    }


}
