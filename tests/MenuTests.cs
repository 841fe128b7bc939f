/*
 * Tests the menu and level-select scripts by registering scene builders with Host, loading a
 * scene, stepping frames or simulated seconds, and asserting on the active scene, panel and button
 * state, saved preferences and Host's log of ad, URL and quit calls. Scene switches the game asks
 * for become active only after a following Host.Frame, so the tests step once before reading
 * ActiveScene. Some tests read state right after LoadScene and others only after a Frame.
 * M2_ClearPreferencesWipesSavedValuesAtStart depends on that gap to set a field before start-up
 * behaviour runs.
 */
using System.IO;
using System.Linq;
using PopulationEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class MenuTests : GameTest
{
    static string ActiveScene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Reads the interactable flag of each level-select button in list order. The M4 tests compare
    /// it with five-element arrays, so the registered level select has five buttons.
    /// </summary>
    static bool[] Opened() => Scenes.LevelSelect.levels.Select(level => level.GetComponent<Button>().interactable).ToArray();

    /// <summary>
    /// Spreads a key tap over two frames, so one frame sees the key down and the next sees it up.
    /// M3 expects each tap to toggle the exit panel once.
    /// </summary>
    static void Tap(KeyCode key)
    {
        Host.Press(key);
        Host.Frame();
        Host.Release(key);
        Host.Frame();
    }

    [Fact]
    public void M1_SplashShowsItsArtAsksForTheAdAt5sAndLoadsTheNextSceneAt10s()
    {
        StartAppSplash splash = null;
        // The builder assigns splash only when LoadScene runs it, so splash is null until then.
        Host.RegisterScene("Splash", () => Scenes.Wire(splash = Scenes.Make<StartAppSplash>("Splash")));
        Host.RegisterScene("MainMenu", Scenes.MainMenu);
        Host.LoadScene("Splash");
        Host.Frame();
        Assert.Same(splash.BG_Splash, splash.SplashUI.sprite);

        // Checking just before each edge pins both timings. At 4.9 s no ad has been asked for and
        // at 5 s exactly one has. The scene is still Splash at 9.9 s and is MainMenu at 10 s.
        Host.Run(4.9f);
        Assert.Equal(0, Host.Logged("ShowSplashAd"));
        Host.Run(0.1f);
        Assert.Equal(1, Host.Logged("ShowSplashAd"));
        Host.Run(4.9f);
        Assert.Equal("Splash", ActiveScene);
        Host.Run(0.1f);
        Assert.Equal("MainMenu", ActiveScene);
    }

    [Fact]
    public void M2_MainMenuAsksForAdsSetsItsMusicAndPlayOpensLevelSelect()
    {
        Scenes.Register();
        Host.LoadScene("MainMenu");
        Host.Frame();
        var menu = Scenes.Menu;
        // Each log string must match the game's text exactly, and each is expected once after
        // start-up.
        Assert.Equal(1, Host.Logged("ConsoliAds: ShowBannerAd True"));
        Assert.Equal(1, Host.Logged("ConsoliAds: ShowScreenSelectionAd"));
        Assert.True(SoundManager.instance.musicSource.clip == menu.mainMenuMusicClip && SoundManager.instance.musicSource.isPlaying);

        // Play asks for one mid ad and swaps the main panel for level selection. Later ShowMid
        // raises that count to 2, while BuyNoAds only logs an unpaid purchase.
        menu.Play();
        Assert.Equal(1, Host.Logged("ConsoliAds: ShowMidAd1"));
        Assert.False(menu.mainMenuPanel.activeSelf);
        Assert.True(menu.LevelSelectionPanel.activeSelf);

        menu.OpenLink("https://example.com/more-games");
        Assert.Equal(1, Host.Logged("Application.OpenURL: https://example.com/more-games"));
        menu.BuyNoAds();
        menu.ShowMid();
        Assert.Equal(1, Host.Logged("BuyNoAds: unpaid"));
        Assert.Equal(2, Host.Logged("ConsoliAds: ShowMidAd1"));
    }

    [Fact]
    public void M2_BackKeyHeldShowsTheExitDialogWithOneAdUntilNoAndYesQuits()
    {
        Scenes.Register();
        Host.LoadScene("MainMenu");
        Host.Frame();
        var menu = Scenes.Menu;
        // Holding Escape for a whole second must open the dialog only once. The screen-selection
        // count goes from 1 (start-up) to 2, not one per frame held.
        Host.Press(KeyCode.Escape);
        Host.Run(1);
        Host.Release(KeyCode.Escape);
        Host.Run(1);
        Assert.True(menu.exitDialogue.activeSelf);
        Assert.Equal(2, Host.Logged("ConsoliAds: ShowScreenSelectionAd"));

        menu.ExitNoButtonClick();
        Assert.False(menu.exitDialogue.activeSelf);
        // After No, a second hold reopens the dialog and adds one more request, making 3.
        Host.Press(KeyCode.Escape);
        Host.Run(1);
        Assert.True(menu.exitDialogue.activeSelf);
        Assert.Equal(3, Host.Logged("ConsoliAds: ShowScreenSelectionAd"));

        menu.ExitYesButtonClick();
        Assert.Equal(1, Host.Logged("Application.Quit"));
    }

    [Fact]
    public void M2_ClearPreferencesWipesSavedValuesAtStart()
    {
        // Saving an unlock count makes the key exist. The first load keeps it. The second load
        // sets clearPreferences between LoadScene and Frame, so start-up sees the flag and deletes
        // the key.
        PlayerPrefsManager.UnlockedLevels = 3;
        Scenes.Register();
        Host.LoadScene("MainMenu");
        Host.Frame();
        Assert.True(PlayerPrefs.HasKey("UnlockedLevels"));

        Host.LoadScene("MainMenu");
        Scenes.Menu.clearPreferences = true;
        Host.Frame();
        Assert.False(PlayerPrefs.HasKey("UnlockedLevels"));
    }

    [Fact]
    public void M3_SimpleMenuEscapeTogglesTheExitPanelAndItsButtonsAct()
    {
        Mainmenu menu = null;
        Host.RegisterScene("Menu", () =>
        {
            menu = Scenes.Make<Mainmenu>("Mainmenu");
            menu.Rate = "market://details?id=rate";
            menu.Moregames = "market://search?q=more";
            Scenes.Wire(menu);
        });
        Host.RegisterScene("LevelSelection", () => Scenes.Make("LevelSelection"));
        Host.LoadScene("Menu");
        Host.Frame();

        // Tap opens, tap closes, tap opens, No closes, tap opens again. Escape toggles the panel,
        // and No leaves it ready to reopen.
        Tap(KeyCode.Escape);
        Assert.True(menu.ExitPanel.activeSelf);
        Tap(KeyCode.Escape);
        Assert.False(menu.ExitPanel.activeSelf);
        Tap(KeyCode.Escape);
        menu.No();
        Assert.False(menu.ExitPanel.activeSelf);
        Tap(KeyCode.Escape);
        Assert.True(menu.ExitPanel.activeSelf);

        // The two URLs are the ones assigned in the builder, and Yes logs one quit.
        menu.RateUs();
        menu.MoreGame();
        menu.Yes();
        Assert.Equal(1, Host.Logged("Application.OpenURL: market://details?id=rate"));
        Assert.Equal(1, Host.Logged("Application.OpenURL: market://search?q=more"));
        Assert.Equal(1, Host.Logged("Application.Quit"));

        // Play leads to LevelSelection after a single frame.
        menu.Play();
        Host.Frame();
        Assert.Equal("LevelSelection", ActiveScene);
    }

    [Fact]
    public void M4_SavedUnlocksOpenLevelButtonsAndALevelLoadsGameplay()
    {
        // With 3 unlocked, the first three of the five buttons are interactable and show the
        // unlock sprite. This is checked before any Frame, so it is in place once the scene is
        // built.
        PlayerPrefsManager.UnlockedLevels = 3;
        Scenes.Register();
        Host.LoadScene("MainMenu");
        var select = Scenes.LevelSelect;
        Assert.Equal(new[] { true, true, true, false, false }, Opened());
        Assert.Equal(new[] { true, true, true, false, false },
            select.levels.Select(level => level.GetComponent<Image>().sprite == select.levelUnlockSprite));
        Host.Frame();

        // Play logs one mid ad and BackToMain logs the second, giving 2.
        Scenes.Menu.Play();
        select.BackToMain();
        Assert.Equal(2, Host.Logged("ConsoliAds: ShowMidAd1"));
        Assert.False(select.levelSelectionPanel.activeSelf);
        Assert.True(select.mainMenuPanel.activeSelf);

        // LoadLevel stores the number in a static field and shows the loading image at once.
        // Gameplay becomes active on the next frame, and on the frame after that the game
        // manager's scene entry 2 is current.
        select.LoadLevel(2);
        Assert.Equal(2, LevelSelectionManager.selectedLevelNumber);
        Assert.True(select.loadingImage.activeSelf);
        Host.Frame();
        Assert.Equal("Gameplay", ActiveScene);
        Host.Frame();
        Assert.Same(SchoolDoctorGameManager.instance.Scenes[2], ActiveSceneManager.instance.currentScene);
    }

    [Fact]
    public void M4_FreshInstallOpensOnlyTheFirstLevelAndCanUnlockOpensAll()
    {
        // The builder reads canUnlock on each load, so flipping the local between loads changes
        // only the second scene. Off: a fresh install opens level 1 alone. On with
        // unlockHowManyLevels 5: all five open and 5 is saved.
        bool canUnlock = false;
        Host.RegisterScene("MainMenu", () =>
        {
            Scenes.MainMenu();
            Scenes.LevelSelect.canUnlock = canUnlock;
            Scenes.LevelSelect.unlockHowManyLevels = 5;
        });
        Host.LoadScene("MainMenu");
        Assert.Equal(new[] { true, false, false, false, false }, Opened());

        canUnlock = true;
        Host.LoadScene("MainMenu");
        Assert.Equal(new[] { true, true, true, true, true }, Opened());
        Assert.Equal(5, PlayerPrefsManager.UnlockedLevels);
    }

    [Fact]
    public void M5_SelectLevelLoadsTheNamedSceneAndSavesAndBackGoesHome()
    {
        LevelSelection select = null;
        Host.RegisterScene("LevelSelection", () =>
        {
            Scenes.Wire(select = Scenes.Make<LevelSelection>("LevelSelection"));
            Scenes.Make<DataManager>("DataManager");
        });
        Host.RegisterScene("Home", () => Scenes.Make("Home"));
        Host.RegisterScene("Hospital", () => Scenes.Make("Hospital"));
        Host.LoadScene("LevelSelection");
        Host.Frame();
        // SelectLevel is expected to write this save file. Deleting it first makes File.Exists
        // prove that this call wrote it.
        string save = Application.persistentDataPath + "/" + Application.identifier + ".txt";
        File.Delete(save);

        select.SelectLevel("Hospital");
        Assert.True(select.Loading.activeSelf);
        Assert.Equal(1, Host.Logged("Analytics: Level Hospital Started "));
        Assert.True(File.Exists(save));
        Host.Frame();
        Assert.Equal("Hospital", ActiveScene);

        // Back logs one screen-selection ad and reaches Home on the next frame.
        Host.LoadScene("LevelSelection");
        select.Back();
        Assert.Equal(1, Host.Logged("ConsoliAds: ShowScreenSelectionAd"));
        Host.Frame();
        Assert.Equal("Home", ActiveScene);
    }

    [Fact]
    public void M5_LevelLocksHideTheLevelsUpToTheSavedOne()
    {
        LevelLock locks = null;
        Host.RegisterScene("Levels", () =>
        {
            locks = Scenes.Make<LevelLock>("LevelLock");
            // Five lock images are made as children of the LevelLock object.
            locks.Locked = Enumerable.Range(1, 5).Select(i => Scenes.Make("Lock" + i, locks)).ToArray();
        });
        Host.LoadScene("Levels");
        Host.Frame();
        // With no saved Level, start-up stores 1 and only the first lock is hidden. A saved 3
        // hides locks one to three.
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(new[] { false, true, true, true, true }, locks.Locked.Select(lockImage => lockImage.activeSelf));

        PlayerPrefs.SetInt("Level", 3);
        Host.LoadScene("Levels");
        Host.Frame();
        Assert.Equal(new[] { false, false, false, true, true }, locks.Locked.Select(lockImage => lockImage.activeSelf));
    }

    [Fact]
    public void M5_LevelManagerShowsTheIndexedLevelAndRestartMakesTheSceneAnew()
    {
        LevelManager manager = null;
        Host.RegisterScene("Home", () => Scenes.Make("Home"));
        Host.RegisterScene("Level", () =>
        {
            manager = Scenes.Make<LevelManager>("LevelManager");
            manager.levels = Enumerable.Range(1, 4).Select(i => Scenes.Make("Level" + i, manager)).ToArray();
            manager.gameObject.AddComponent<RestartScene>();
        });
        // LevelIndex is static, so it keeps its value across the reload that Restart causes.
        LevelManager.LevelIndex = 0;
        Host.LoadScene("Level");
        Host.Frame();
        Assert.Equal(new[] { true, false, false, false }, manager.levels.Select(level => level.activeSelf));

        // Keeps the first manager so the test can check that it was destroyed.
        var first = manager;
        LevelManager.LevelIndex = 3;
        // The restarted scene needs two frames before its rebuilt manager shows its level. The
        // builder reassigns manager during the rebuild.
        manager.GetComponent<RestartScene>().Restart();
        Host.Frame();
        Host.Frame();
        // A destroyed Unity object compares as false, so this proves the old manager went away
        // with its scene.
        Assert.False(first);
        Assert.Equal("Level", ActiveScene);
        Assert.Equal(new[] { false, false, true, false }, manager.levels.Select(level => level.activeSelf));
    }
}
