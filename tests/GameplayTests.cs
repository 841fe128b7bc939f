/*
 * Covers SchoolDoctorGameManager's level flow: starting a level, setting hands by level type,
 * objective, pause, completion, failure, restart and menu. It also covers the dentist HUD in a
 * separately registered Hospital scene. Each test starts a scene, calls public methods and checks
 * time scale, panels, stored progress and Host log counts, often comparing tuples to check several
 * values in one assert.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandIn;
using Xunit;
using static CurrentLevelType;

public class GameplayTests : GameTest
{
    [Fact]
    public void G1_GameplayStartsTheSelectedLevelAtItsSpawnPoint()
    {
        var game = StartGameplay(2);
        Host.Frame();

        // Only the selected level's scene should survive start-up, and time stays frozen at 0
        // while the objective is shown.
        Assert.Equal(new[] { false, false, true, false, false }, game.Scenes.Select(level => level != null));
        Assert.True(game.Scenes[2].gameObject.activeSelf);
        Assert.Same(game.Scenes[2], ActiveSceneManager.instance.currentScene);
        Assert.Equal(game.spawnPoints[2].transform.position, game.player.transform.position);
        Assert.Equal(game.spawnPoints[2].transform.rotation, game.player.transform.rotation);
        Assert.True(game.levelObjective.activeSelf);
        Assert.Equal(game.objectives[2], game.objectiveText.text);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Host.Logged("Analytics: LevelStarted:2"));
    }

    static bool Playing(GameObject sound) => sound.GetComponent<AudioSource>().isPlaying;

    static bool EnvironmentPlaying() => SoundHandlerGameplay.instance.environmentAudioSources.Any(source => source.isPlaying);

    /// <summary>
    /// Every row starts onChair at the opposite of its expected value and onDefib true, with chair
    /// and defib active. So each expected value that differs is one SetIKBasedOnLevelType must set;
    /// for example, Stature hides both objects and clears onChair but leaves onDefib.
    /// </summary>
    [Theory]
    [InlineData(Bp, true, false, true, true)]
    [InlineData(Stature, false, false, false, true)]
    [InlineData(Defib, false, true, false, true)]
    [InlineData(None, true, true, false, false)]
    public void G1_InspectorLevelAndItsTypeSetChairDefibAndHands(CurrentLevelType type, bool chair, bool defib, bool onChair, bool onDefib)
    {
        StartGameplay(0);
        // The reload selects level 1, but with canTestLevels on, the private levelNumber 3 set
        // before the first frame should win: scene 3 stays and scene 1 is gone.
        LevelSelectionManager.selectedLevelNumber = 1;
        Host.LoadScene("Gameplay");
        var game = SchoolDoctorGameManager.instance;
        (game.canTestLevels, game.Scenes[3].levelType) = (true, type);
        typeof(SchoolDoctorGameManager).GetField("levelNumber", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(game, 3);
        Host.Frame();
        Assert.True(game.Scenes[3] && !game.Scenes[1]);
        var hands = game.player.GetComponent<ThirdPersonCharacter>();
        (hands.onChair, hands.onDefib) = (!onChair, true);
        game.chair.SetActive(true);
        game.defib.SetActive(true);
        game.SetIKBasedOnLevelType();
        Assert.Equal((chair, defib, onChair, onDefib), (game.chair.activeSelf, game.defib.activeSelf, hands.onChair, hands.onDefib));
    }

    [Fact]
    public void G1_ObjectiveOkPauseAndResume()
    {
        var game = StartGameplay(0);
        // Disabling the camera first makes ObjectiveOK's re-enable visible. Pause then freezes
        // time, disables the camera, stops environment sounds and requests one ad, and Resume
        // undoes all but the ad.
        game.autoCam.enabled = false;
        game.ObjectiveOK();
        Assert.Equal((1f, true, false), (Time.timeScale, game.autoCam.enabled, game.levelObjective.activeSelf));
        SoundHandlerGameplay.instance.PlayAllEnvironmentSounds(true);
        game.PauseGame();
        Assert.Equal((0f, false, true, false, 1), (Time.timeScale, game.autoCam.enabled, game.pausePanel.activeSelf, EnvironmentPlaying(), Host.Logged("ShowGameplayAd")));
        game.ResumeGame();
        Assert.Equal((1f, true, false, true), (Time.timeScale, game.autoCam.enabled, game.pausePanel.activeSelf, EnvironmentPlaying()));
    }

    [Fact]
    public void G2_LevelCompletePromptsRatingUnlocksAndNextStartsTheNextLevel()
    {
        PlayerPrefsManager.UnlockedLevels = 2;
        var game = StartGameplay(1);
        // With two levels unlocked, finishing level 1 should freeze time, select 2 and unlock a
        // third. It should also request one ad and show the rating prompt, since this test's fresh
        // data holds no rating.
        game.LevelComplete();
        Assert.True(game.rateUsPanel.activeSelf && Playing(game.levelCompletePanel));
        Assert.Equal((true, 0f, 2, 3, 1), (game.levelCompletePanel.activeSelf, Time.timeScale, LevelSelectionManager.selectedLevelNumber, PlayerPrefsManager.UnlockedLevels, Host.Logged("ShowGameplayAd")));
        game.OpenLink("market://rate");
        Assert.Equal((1, 1), (Host.Logged("OpenURL: market://rate"), PlayerPrefsManager.RatingCount));
        // Next restores the time scale and shows the loading image. 0.04 s later, the active level
        // scene should be the DefibScene of level 2.
        game.Nextlevel();
        Assert.Equal((1f, true), (Time.timeScale, game.loadingImage.activeSelf));
        Host.Run(0.04f);
        Assert.IsType<DefibScene>(ActiveSceneManager.instance.currentScene);
    }

    [Theory]
    [InlineData(0, 3, true)]
    [InlineData(4, 5, false)]
    public void G2_RatedUnlocksOnlyFromTheHighestOpenLevelAndNoNextAfterTheLast(int selected, int unlocked, bool next)
    {
        (PlayerPrefsManager.UnlockedLevels, PlayerPrefsManager.RatingCount) = (unlocked, 1);
        // With RatingCount 1 the prompt stays hidden. Finishing level 0 with 3 unlocked leaves 3,
        // and finishing level 4 with 5 unlocked shows no next button. Restart then steps the
        // selection back to the finished level.
        var game = StartGameplay(selected);
        game.LevelComplete();
        Assert.Equal((false, selected + 1, unlocked, next), (game.rateUsPanel.activeSelf, LevelSelectionManager.selectedLevelNumber, PlayerPrefsManager.UnlockedLevels, game.levelCompleteNextButton.activeSelf));
        game.Restart();
        Assert.Equal(selected, LevelSelectionManager.selectedLevelNumber); // the finished level again
    }

    [Fact]
    public void G2_LevelFailedThenRestartAndBackToMenu()
    {
        var game = StartGameplay(3);
        SoundHandlerGameplay.instance.PlayAllEnvironmentSounds(true);
        game.LevelFailed();
        Assert.Equal((true, true, 0f, false), (game.levelFailedPanel.activeSelf, Playing(game.levelFailedPanel), Time.timeScale, EnvironmentPlaying()));
        // Restart restores time at once. After 0.04 s Gameplay has reloaded, so the old manager
        // compares equal to null in Unity's sense.
        game.Restart();
        Assert.Equal((1f, true), (Time.timeScale, game.loadingImage.activeSelf));
        Host.Run(0.04f);
        Assert.Equal((true, "Gameplay"), (game == null, SceneManager.GetActiveScene().name));
        SchoolDoctorGameManager.instance.BackToMenu();
        Host.Frame();
        Assert.Equal(("MainMenu", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
    }

    /// <summary>Starts the dentist HUD's scene beside the scenes it loads.</summary>
    static UIManager StartDentist()
    {
        // Hospital builds the HUD with an Animator, an objective panel and three sounds with
        // clips. Home and LevelSelection are empty scenes, registered only so the HUD's loads have
        // a target.
        Host.RegisterScene("Hospital", () =>
        {
            var ui = Scenes.Make<UIManager>("UIManager");
            ui.gameObject.AddComponent<Animator>();
            ui.ObjectivePanel = Scenes.Make("ObjectivePanel", ui);
            Scenes.Wire(ui);
            foreach (var sound in new[] { ui.GPSound, ui.LvlFailSound, ui.LvlCompleteSOund })
            {
                sound.SetActive(true);
                sound.AddComponent<AudioSource>().clip = new AudioClip();
            }
        });
        foreach (var scene in new[] { "Home", "LevelSelection" })
            Host.RegisterScene(scene, () => { });
        Host.LoadScene("Hospital");
        Host.Frame();
        return UIManager.Instant;
    }

    [Fact]
    public void G3_DentistHudObjectivePauseAndFailOrCompleteAfterThreeSeconds()
    {
        var ui = StartDentist();
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("rateus", -1), Host.Logged("Analytics: 1")));
        // Time is frozen first so OkbtnPress's restore to 1 shows. The objective panel is still up
        // at 0.48 s and gone one frame later.
        ui.TimeScale(0);
        ui.OkbtnPress();
        Assert.Equal((1f, true, 1), (Time.timeScale, ui.GetComponent<Animator>().GetBool("Off"), Host.Logged("Analytics: 2")));
        Host.Run(0.48f);
        Assert.True(ui.ObjectivePanel.activeSelf);
        Host.Frame();
        Assert.False(ui.ObjectivePanel.activeSelf);
        ui.PauseBtn();
        Assert.Equal((0f, true, 0f), (Time.timeScale, ui.PausePanel.activeSelf, AudioListener.volume));
        // Failure and completion each show their panel only after 3 s. Each then freezes time,
        // stops the gameplay sound, plays its own sound, and leaves the Level pref reading 0 and 1
        // respectively. Resume should undo the pause's zero time and volume.
        foreach (var (end, panel, sound, level) in new (Action, GameObject, GameObject, int)[] { (ui.Level_Fail, ui.LvlFailPanel, ui.LvlFailSound, 0), (ui.Level_Complete, ui.LvlCompletePanel, ui.LvlCompleteSOund, 1) })
        {
            ui.Resume();
            Assert.Equal((1f, false, 1f), (Time.timeScale, ui.PausePanel.activeSelf, AudioListener.volume));
            ui.GPSound.GetComponent<AudioSource>().Play();
            end();
            Host.Run(2.98f);
            Assert.False(panel.activeSelf);
            Host.Frame();
            Assert.Equal((0f, true, true, false, level), (Time.timeScale, panel.activeSelf, Playing(sound), Playing(ui.GPSound), PlayerPrefs.GetInt("Level")));
        }
    }

    [Fact]
    public void G3_EndFadeRateUsAndLoadsRestoringTimeAndVolume()
    {
        var ui = StartDentist();
        // With a 2 s delay, the last fade appears only on the frame after 1.98 s, while the
        // objective panel stays hidden.
        ui.LevelEndDelay(2);
        Host.Run(1.98f);
        Assert.False(ui.ObjectivePanel.activeSelf || ui.LastFade.activeSelf);
        Host.Frame();
        Assert.True(ui.LastFade.activeSelf);
        ui._RateUs();
        Assert.Equal(1, Host.Logged("OpenURL: market://details"));
        // Each pass reloads Hospital and pauses, so every exit is checked for restoring time and
        // volume to 1 and storing rateus as 1.
        foreach (var (load, scene) in new (Action<UIManager>, string)[] { (hud => hud.Restart(), "Hospital"), (hud => hud.Home(), "Home"), (hud => hud.LevelSelection("LevelSelection"), "LevelSelection") })
        {
            Host.LoadScene("Hospital");
            Host.Frame();
            ui = UIManager.Instant;
            ui.PauseBtn();
            load(ui);
            Host.Frame();
            Assert.Equal((true, scene, 1f, 1f, 1), (ui == null, SceneManager.GetActiveScene().name, Time.timeScale, AudioListener.volume, PlayerPrefs.GetInt("rateus")));
        }
    }
}
