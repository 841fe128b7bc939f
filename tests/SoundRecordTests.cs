using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class SoundRecordTests : GameTest
{
    [Fact]
    public void S1_SoundManagerPersistsAndGameplayPlaysThroughIt()
    {
        // Level 0 must start its gameplay music on the shared music source at volume 0.2.
        StartGameplay(0);
        var sound = SoundManager.instance;
        var handler = SoundHandlerGameplay.instance;
        Assert.Equal((handler.gameplayBGM, true, 0.2f), (sound.musicSource.clip, sound.musicSource.isPlaying, sound.musicSource.volume));
        // A second SoundManager built while one exists must be gone after a frame; Unity's
        // overloaded == reports a destroyed object as null, hence the comparison instead of
        // Assert.Null.
        SoundManager second = null;
        Host.Build(() => second = Scenes.Sound());
        Host.Frame();
        Assert.True(second == null);

        AudioClip click = new AudioClip(), loop = new AudioClip();
        handler.PlayButtonClickSound(click);
        handler.PlayButtonClickContinuously(loop);
        Assert.Equal(new[] { click, loop }, new[] { sound.efxSource.clip, sound.efxLoopingSource.clip });
        Assert.True(sound.efxSource.isPlaying && sound.efxLoopingSource.isPlaying);
        // Play is called again after the stop and must still report not playing, so stopping has
        // to do more than pause the looping source.
        handler.StopContinuousClick();
        sound.efxLoopingSource.Play();
        Assert.False(sound.efxLoopingSource.isPlaying);

        handler.PlayAllEnvironmentSounds(true);
        Assert.True(handler.environmentAudioSources.All(source => source.isPlaying));
        handler.PlayAllEnvironmentSounds(false);
        Assert.DoesNotContain(handler.environmentAudioSources, source => source.isPlaying);
    }

    [Fact]
    public void S1_LoopStopsSilentAndRandomEffectsVaryClipAndPitch()
    {
        SoundManager sound = null;
        Host.Build(() => sound = Scenes.Sound());
        Host.Frame();
        // The 0.2 volume is set by the SoundManager alone, without any gameplay scene.
        Assert.Equal(0.2f, sound.musicSource.volume);
        sound.PlayButtonLoop(new AudioClip());
        sound.StopContinuousClick();
        Assert.False(sound.efxLoopingSource.isPlaying);
        sound.efxLoopingSource.Play();
        Assert.False(sound.efxLoopingSource.isPlaying);

        var clips = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        // The query is lazy: the 60 RandomizeSfx calls and their pitch checks run only when Count
        // enumerates it, so every draw must keep pitch within 0.95 to 1.05 and all three clips
        // must turn up.
        var played = Enumerable.Range(0, 60).Select(i =>
        {
            sound.RandomizeSfx(clips[0], clips[1], clips[2]);
            Assert.InRange(sound.efxSource.pitch, 0.95f, 1.05f);
            return sound.efxSource.clip;
        }).Distinct();
        Assert.Equal(3, played.Intersect(clips).Count());
    }

    /// <summary>
    /// Gives the input field a child Text as its textComponent.
    /// </summary>
    static InputField Field(string name, Component form)
    {
        var field = Scenes.Make<InputField>(name, form);
        field.textComponent = Scenes.Make<Text>("Text", field);
        return field;
    }

    /// <summary>
    /// Builds a DataManager plus a form with name, age and gender inputs; saveButton and the labels
    /// the tests read are not set here, so they must come from Scenes.Wire or the component itself.
    /// </summary>
    static DataContainer RecordForm()
    {
        DataContainer form = null;
        Host.Build(() =>
        {
            Scenes.Make<DataManager>("DataManager");
            form = Scenes.Make<DataContainer>("DataContainer");
            form.NameFeild = Field("NameFeild", form);
            form.age = Field("age", form);
            form.GenderFeild = Scenes.Make<Dropdown>("GenderFeild", form);
            Scenes.Wire(form);
        });
        Host.Frame();
        return form;
    }

    [Fact]
    public void S2_PatientRecordIsSavedOnceAndShownOnTheNextRun()
    {
        var form = RecordForm();
        // The first run creates the data file exactly once.
        Assert.Equal(1, Host.Logged("File created"));
        Assert.True(form.NameFeild.gameObject.activeSelf && form.age.gameObject.activeSelf);
        form.NameFeild.text = "Ali";
        form.age.text = "9";
        form.GenderFeild.value = 1;
        Host.Frame();
        // With name and age both filled, the save button shows and dropdown value 1 reads
        // "Female".
        Assert.True(form.saveButton.activeSelf);
        Assert.Equal("Female", form.GenderText.text);
        // Clearing either the name or the age hides the save button again.
        form.NameFeild.text = "";
        Host.Frame();
        Assert.False(form.saveButton.activeSelf);
        form.NameFeild.text = "Ali";
        form.age.text = "";
        Host.Frame();
        Assert.False(form.saveButton.activeSelf);
        form.age.text = "9";
        form.Save();
        // The second Save, with "Bob" and value 0, must not replace the first record: after reload
        // the form still shows Ali, 9, FEMALE.
        form.NameFeild.text = "Bob";
        form.GenderFeild.value = 0;
        form.Save();

        Host.Reset(Application.persistentDataPath);
        form = RecordForm();
        Assert.Equal(0, Host.Logged("File created"));
        // On a later run no file is created, the inputs are hidden and the labels show the stored
        // values, with gender upper-cased.
        Assert.False(form.NameFeild.gameObject.activeSelf || form.age.gameObject.activeSelf || form.GenderFeild.gameObject.activeSelf);
        Assert.Equal(new[] { "Ali", "9", "FEMALE" }, new[] { form.Nametext.text, form.AgeText.text, form.GenderText.text });
    }

    [Fact]
    public void S2_FirstDataManagerIsKeptAcrossLoadsAndAMaleRecordShowsMale()
    {
        var form = RecordForm();
        var first = DataManager.Instance;
        form.NameFeild.text = "Ali";
        form.age.text = "9";
        form.Save();
        DataManager second = null;
        // The "Next" scene builds its own DataManager; only the first one may survive the load.
        Host.RegisterScene("Next", () => second = Scenes.Make<DataManager>("DataManager"));
        Host.LoadScene("Next");
        Host.Frame();
        Assert.True(first != null && second == null);
        Assert.Equal(1, Host.Logged("File created"));
        Host.Reset(Application.persistentDataPath);
        // The default dropdown value 0 is saved and shown as "MALE".
        Assert.Equal("MALE", RecordForm().GenderText.text);
    }

    [Fact]
    public void S3_ReportShowsSavedMeasurementsReadOnly()
    {
        PlayerPrefsManager.Weight = 32.5f;
        PlayerPrefsManager.Height = 140;
        PlayerPrefsManager.BloodPressureHigh = 120;
        PlayerPrefsManager.BloodPressureLow = 80;
        ReportManager report = null;
        Host.Build(() => Scenes.Wire(report = Scenes.Make<ReportManager>("ReportManager")));
        // SetAllFieldsText is called directly with no frame, and it formats 32.5 as "32.5 KG", 140
        // as "140CM" and the pressures as "H: 120 L: 80".
        ReportManager.instance.SetAllFieldsText();
        Assert.Equal(new[] { "32.5 KG", "140CM", "H: 120 L: 80" }, new[] { report.weightText.text, report.heightText.text, report.bloodPressureText.text });
        Assert.All(report.inputFields, field => Assert.False(field.interactable));
        Assert.False(report.genderDropDown.interactable);
    }

    /// <summary>
    /// Three characters with one texture each, or a two-texture set each in multiple mode;
    /// unlockedCharacters {1, 0, 1} leaves only index 1 locked.
    /// </summary>
    static SelectionManager Selection(bool multiple)
    {
        SelectionManager selection = null;
        Host.Build(() =>
        {
            selection = Scenes.Make<SelectionManager>("SelectionManager");
            selection.changeMultipleTextures = multiple;
            selection.texturesToChange = Enumerable.Range(0, 3).Select(i => new Texture()).ToList();
            selection.multipleTexturesToChange = Enumerable.Range(0, 3).Select(i => new SelectionManager.Textures { texture = new[] { new Texture(), new Texture() } }).ToArray();
            selection.materialsToChange = new[] { new Material((Shader)null), new Material((Shader)null) };
            selection.unlockedCharacters = new[] { 1, 0, 1 };
            Scenes.Wire(selection);
        });
        Host.Frame();
        return selection;
    }

    /// <summary>
    /// A locked character shows the locked canvas and the watch-video button and hides next; an
    /// unlocked one does the opposite.
    /// </summary>
    static void AssertShows(SelectionManager selection, int texture, bool locked) => Assert.Equal((selection.texturesToChange[texture], locked, locked, !locked),
        (selection.materialToChange.mainTexture, selection.lockedCanvas.activeSelf, selection.watchVideoButton.activeSelf, selection.nextButton.activeSelf));

    [Fact]
    public void S4_CharacterSelectWrapsAndShowsLocks()
    {
        var selection = Selection(false);
        // From index 0, Right gives 1 (locked), two more Rights give 2 and then wrap to 0, and
        // Left from 0 wraps to 2.
        selection.ButtonPressed("Right");
        AssertShows(selection, 1, true);
        selection.ButtonPressed("Right");
        selection.ButtonPressed("Right");
        AssertShows(selection, 0, false);
        selection.ButtonPressed("Left");
        AssertShows(selection, 2, false);
    }

    [Fact]
    public void S4_MultipleModeGivesEachMaterialItsTextureOfTheSet()
    {
        var selection = Selection(true);
        // Left from 0 wraps to set 2, and material i must get texture i of that set.
        selection.ButtonPressed("Left");
        Assert.Equal(selection.multipleTexturesToChange[2].texture, selection.materialsToChange.Select(material => material.mainTexture));
    }

    [Fact]
    public void S4_WatchVideoUnlocksOnlyWhenAVideoIsAvailable()
    {
        var selection = Selection(false);
        selection.ButtonPressed("Right");
        // With no rewarded video the no-video panel opens and index 1 stays locked; once one is
        // available, watching unlocks it and shows the ad once.
        selection.WatchVideo();
        Assert.True(selection.noVideoPanel.activeSelf);
        AssertShows(selection, 1, true);
        ConsoliAds.Instance.MakeRewardedVideoAvailable();
        selection.WatchVideo();
        AssertShows(selection, 1, false);
        Assert.Equal(1, Host.Logged("ShowRewardedVideoAd"));
    }

    static Player Speaker(string name, DialogeManage dialogue, params string[] lines) =>
        new Player { PlayerIcon = Scenes.Make<Image>(name, dialogue), Dialoges = lines };

    static (DialogeManage, btnmanage) Dialogue()
    {
        DialogeManage dialogue = null;
        btnmanage buttons = null;
        Host.Build(() =>
        {
            dialogue = Scenes.Make<DialogeManage>("DialogeManage");
            dialogue.player1 = Speaker("Player1", dialogue, "Hello", "How are you");
            dialogue.player2 = Speaker("Player2", dialogue, "Hi", "Fine");
            // The listener logs a line so the tests can count how often OnComplete fires.
            dialogue.OnComplete.AddListener(() => Debug.Log("Dialogue complete"));
            Scenes.Wire(dialogue);
            buttons = Scenes.Make<btnmanage>("Buttons");
        });
        Host.Frame();
        return (dialogue, buttons);
    }

    static void AssertShows(DialogeManage dialogue, string text, bool buttons, bool player2) => Assert.Equal((text, buttons, buttons, player2),
        (dialogue.textField.text, dialogue.Nextbtn.activeSelf, dialogue.skipbtn.activeSelf, dialogue.player2.PlayerIcon.gameObject.activeSelf));

    [Fact]
    public void S5_DialogueAlternatesSpeakersAndNextOrSkipCompletes()
    {
        var (dialogue, buttons) = Dialogue();
        // Text starts as a single space with the buttons hidden, and "Hello" appears after one
        // second.
        AssertShows(dialogue, " ", false, false);
        Host.Run(1);
        AssertShows(dialogue, "Hello", true, false);
        // Skip fires completion at once, yet NextDialoge still moves on to player 2, whose line
        // shows after another second.
        buttons.Skip();
        Assert.Equal(1, Host.Logged("Dialogue complete"));
        buttons.NextDialoge();
        AssertShows(dialogue, " ", false, true);
        Host.Run(1);
        AssertShows(dialogue, "Hi", true, true);
        // Lines alternate between speakers, and completion fires again only on the NextDialoge
        // after "Fine", bringing the count to 2.
        buttons.NextDialoge();
        Assert.Equal("How are you", dialogue.textField.text);
        buttons.NextDialoge();
        Assert.Equal("Fine", dialogue.textField.text);
        Assert.Equal(1, Host.Logged("Dialogue complete"));
        buttons.NextDialoge();
        Assert.Equal(2, Host.Logged("Dialogue complete"));
    }
}
