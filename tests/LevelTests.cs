/*
 * Plays each level's scripted chain through to its report or completion. Start loads the first
 * listed level and moves through any others with Nextlevel. It then dismisses the objective, shows
 * the report's save button, and returns the last level's scene as its type. Tests call the level's
 * step methods in order and check each step with Swapped and module state, using After for delayed
 * steps, Objective for the next objective and Report for the doctor's report.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Holds the current manager; Start refreshes it after each Nextlevel because the reload
    /// replaces the instance.
    /// </summary>
    SchoolDoctorGameManager game;

    /// <summary>The last level started (any others first, each by Next).</summary>
    T Start<T>(params int[] levels) where T : CustomSceneManager
    {
        game = StartGameplay(levels[0]);
        foreach (int next in levels.Skip(1))
        {
            // Overrides the selection before Nextlevel, so any level can follow any other, as in
            // 0, 2, 3 for the gymnasium.
            LevelSelectionManager.selectedLevelNumber = next;
            game.Nextlevel();
            Host.Run(0.04f);
            game = SchoolDoctorGameManager.instance;
        }
        Host.Frame();
        game.ObjectiveOK();
        // Shown here so that a completing Report has to hide it. Report expects it shown only for
        // reports that do not complete the level.
        ReportManager.instance.saveBtn.SetActive(true);
        return (T)game.Scenes[levels[^1]];
    }

    /// <summary>
    /// Returns the first module of the given type; First throws if the list has none.
    /// </summary>
    static GameObject Module(Modules type) => ModulesManager.instance.moduleType.First(module => module.GetComponent<ModuleType>().type == type);

    static bool On(Modules type) => Module(type).activeSelf;

    /// <summary>A step's lists (children named after them) to enable shown, to disable hidden.</summary>
    static bool Swapped(Component level, string step)
    {
        // A child counts when its name, with Disable read as Enable, ends with the step. For step
        // AfterMRI, children ending in EnableAfterMRI and DisableAfterMRI both count. The result
        // is true only if at least one child counts, each Enable list is active and each Disable
        // list is inactive. EndsWith is case-sensitive, so the step's case must match.
        var lists = Enumerable.Range(0, level.transform.childCount).Select(i => level.transform.GetChild(i).gameObject)
            .Where(list => list.name.Replace("Disable", "Enable").EndsWith(step)).ToList();
        return lists.Count > 0 && lists.All(list => list.activeSelf != list.name.Contains("Disable"));
    }

    /// <summary>
    /// After(5, done) runs 4.9 s expecting false, then 0.1 s expecting true, which places the event
    /// in the last tenth of a second.
    /// </summary>
    static void After(float seconds, Func<bool> done)
    {
        Host.Run(seconds - 0.1f);
        Assert.False(done());
        Host.Run(0.1f);
        Assert.True(done());
    }

    /// <summary>
    /// The objective must show the text with time frozen before it is dismissed.
    /// </summary>
    void Objective(string text)
    {
        Assert.Equal((text, true, 0f), (game.objectiveText.text, game.objectivePanel.activeSelf, Time.timeScale));
        game.ObjectiveOK();
    }

    /// <summary>
    /// Waits first when seconds is given. A completing report should show the level-complete save
    /// button instead of the plain one. Closing the report lets a later Report see it shown again.
    /// </summary>
    static void Report(string diagnose, string prescription, bool levelComplete, float seconds = 0)
    {
        var report = ReportManager.instance;
        if (seconds > 0) After(seconds, () => report.report.activeSelf);
        Assert.Equal((true, diagnose, prescription, !levelComplete, levelComplete),
            (report.report.activeSelf, report.diagnoseText.text, report.prescriptionText.text, report.saveBtn.activeSelf, report.saveBtnLevelComplete.activeSelf));
        report.report.SetActive(false);
    }

    [Fact]
    public void L1_AmbulanceChain()
    {
        var level = Start<AmbulanceScene>(0);
        Assert.True(level.thirdPersonCharacter.onChair && level.wheelChair.activeSelf && level.wheelChairKid.activeSelf);
        // The car target should come first, then the player target and the hospital position.
        level.SetAutoCamTarget();
        Assert.Same(level.carCamTarget, game.autoCam.Target);
        level.EnablePlayerInHospital();
        Assert.True(game.autoCam.Target == level.playerCameraTarget && game.player.transform.position == level.playerHospitalPosition.position);

        level.ReceptionConversationComplete();
        Objective("Follow the green arrows and take the boy to Xray room ");
        level.XRAYCompleted();
        Assert.True(!level.xRayAnimator.enabled && Swapped(level, "AfterXRayComplete"));
        Objective("Follow the green arrows and take the boy to Doctor room ");
        level.DoctorConversationComplete();
        Report("Slight injury in right leg", "Bandage and Bed Rest", false);
        level.EnableBandageModule();
        Assert.True(Swapped(level, "beforeBandage") && On(Modules.WOUNDHEALINGBANDAGE));
        level.LegBandageSuccessful();
        After(5, () => Swapped(level, "AfterBandage"));
        Report("Injury in left leg", "Bed rest for 3 days", true);
    }

    [Fact]
    public void L2_CPRChain()
    {
        var level = Start<CPRScene>(1);
        var defib = Scenes.Make<DefibManager>("DefibManager", level);
        defib.maxCPRCount = 3;
        Scenes.Wire(defib);
        var button = defib.defibRecordButon;
        button.gameObject.SetActive(true);
        var stick = game.leftJoystick.GetComponent<LeftJoystick>().stick;
        // Moved off the origin so that its reset 4 s after completion is visible.
        stick.localPosition = Vector3.one;

        // A wave y-scale of 1.3 counts a press and a scale of 1 does not. After a counted press,
        // the record button stays non-interactable for 1 s, so counted presses come a second
        // apart.
        void Press(float scale)
        {
            defib.wavesRectTransform.localScale = new Vector3(1, scale, 1);
            defib.CalculateDefib();
        }
        Press(1.3f);
        Assert.Equal("1 / 3", defib.ecgCountText.text);
        After(1, () => button.interactable);
        Assert.True(defib.wavesMaterial.mainTextureOffset.x > 0);
        Press(1);
        Assert.True(button.interactable && defib.ecgCountText.text == "1 / 3");
        Press(1.3f);
        Host.Run(1);
        Press(1.3f);
        Assert.Equal(("3 / 3", "Complete.", "Defib completed successfully!!!", true, false),
            (defib.ecgCountText.text, defib.defibCountText.text, defib.messageText.text, defib.message.activeSelf, button.gameObject.activeSelf));
        After(4, () => stick.localPosition == Vector3.zero);
        After(4, () => Swapped(level, "AfterCPR") && level.thirdPersonCharacter.onChair);
        Objective("Follow the arrows and take the boy to doctor room");

        // Points the level's module fields at the module manager's objects.
        var (leg, arm) = (level.legWoundModule = Module(Modules.WOUNDHEALINGLEG), level.armWoundModule = Module(Modules.WOUNDHEALINGARM));
        level.EnableFirstAidModule();
        Assert.True(leg.activeSelf);
        level.LegHealingSuccessfull();
        // Leg healing should swap to the arm module 3 s later.
        After(3, () => !leg.activeSelf && arm.activeSelf);
        var slider = SliderAndMessageManager.instance.fillSlider.gameObject;
        slider.SetActive(true);
        level.ArmHealingSuccessfull();
        Assert.True(!slider.activeSelf && !arm.activeSelf && level.conversationAfterFirstAid.activeSelf);
        level.FirstAidComplete();
        Report("Injury in left leg", "Bed rest for 3 days", true, 3);

        defib.EnableHandsAnimation(true);
        Assert.True(defib.handAnimation.GetBool("defibOn"));
        Host.Run(0.1f);
        Assert.False(defib.handAnimation.GetBool("defibOn"));
    }

    [Fact]
    public void L3_DefibChain()
    {
        var level = Start<DefibScene>(2);
        var kid = level.thirdPersonCharacter;
        level.EnableDefibModule();
        Assert.True(Swapped(level, "BeforeDefib") && On(Modules.ECG));
        var defib = Scenes.Make<DefibManager>("DefibManager", level);
        defib.maxCPRCount = 1;
        Scenes.Wire(defib);
        defib.wavesRectTransform.localScale = new Vector3(1, 1.3f, 1);
        defib.CalculateDefib(); // the defib presses tell this level
        Host.Run(4);
        // The single counted press completes the defib. The swap, with the kid back on the
        // wheelchair, comes between 5.9 s and 6 s later.
        After(2, () => Swapped(level, "AfterDefib") && level.wheelChair.activeSelf && level.wheelChairKid.activeSelf && kid.onChair);
        Objective("Follow the green arrows and take the boy to ambulance ");

        level.EnablePlayerInSchool();
        Assert.True(game.autoCam.Target == level.playerCameraTarget && game.player.transform.position == level.playerSchoolPosition.position);
        (level.playerHospitalPositon.position, kid.onChair) = (Vector3.right, false);
        level.EnablePlayerInHospital();
        Assert.True(kid.onChair && game.player.transform.position == Vector3.right);

        level.ReceptionConversationSuccessfull();
        Objective("Follow the green arrows and take the boy to MRI room ");
        level.MRIBaseOnPosition();
        Assert.True(Swapped(level, "BeforeMRI") && On(Modules.MRI));
        level.MRICompleteSuccessfully();
        After(3, () => Swapped(level, "AfterMRI"));
        level.XRAYCompleted();
        Objective("Follow the green arrows and take the boy to Doctor room ");
        level.DoctorConversationComplete();
        Report("Slight injury in right leg", "Bandage and Bed Rest", false);
        level.EnableMRIReport();
        Report("None", "Take rest and avoid playing for 2 weeks", true, 2);
    }

    [Fact]
    public void L4_GymnasiumChainReachedPastDestroyedLevels()
    {
        var level = Start<GymnasiumScene>(0, 2, 3);
        var kid = level.thirdPersonCharacter;
        var player = game.player.AddComponent<BoxCollider>();
        // Makes a trigger script on its own object and sends it OnTriggerEnter with the player's
        // box collider.
        void Enter<T>() where T : MonoBehaviour => Scenes.Make<T>(typeof(T).Name).SendMessage("OnTriggerEnter", player);
        kid.onDefib = true;
        level.defibKit.SetActive(true);
        var ecg = Scenes.Make<ECGManager>("ECGManager", Module(Modules.ECG).transform);
        (ecg.maxWavesCount, ecg.instructions) = (1, new[] { "Place" });
        Scenes.Wire(ecg);
        Enter<DefibKidTrigger>();
        Assert.True(!kid.onDefib && !level.defibKit.activeSelf && On(Modules.ECG) && Swapped(level, "BeforeDefib"));
        Host.Frame();
        ecg.wavesRectTransform.localScale = new Vector3(1, 1.3f, 1);
        ecg.CheckECG();
        // At a y-scale of 1.3, the ECG's single wave completes, and the swap with the kid seated
        // should follow 6 s later.
        After(6, () => Swapped(level, "AfterDefib") && level.wheelChairKid.activeSelf && kid.onChair);
        Objective("Follow the arrows and take the boy to XRAY Room");
        // The XRayManager is made inactive and only asked to call the scene's functions.
        Scenes.Make<XRayManager>("XRayManager", null, false).SendCallToSceneFunctions();
        Assert.True(!level.xRayAnimator.enabled && Swapped(level, "AfterXRay"));
        Objective("Follow the green arrows and take the boy to Doctor room ");

        level.EnableBandageModule();
        Assert.True(Swapped(level, "BeforeBanadge") && On(Modules.WOUNDHEALINGBANDAGE));
        level.LegBandageSuccessful();
        // Bandaging here also removes the wheelchair and takes the kid off it.
        Assert.True(Swapped(level, "AfterBanadge") && !level.wheelChair.activeSelf && !level.wheelChairKid.activeSelf && !kid.onChair);
        Objective("Follow the arrows and go to school a boy is in serious condition");
        Enter<SchoolTrigger>();
        Assert.True(level.wheelChair.activeSelf && kid.onChair && game.player.transform.position == level.playerSchoolPosition.position);
        level.EnableCPRModule();
        level.CPRComplete();
        After(4, () => Swapped(level, "AfterCPR") && level.wheelChairKid.activeSelf && On(Modules.CPR));
        Objective("Follow the arrows and take the boy to hospital");
        level.playerHospitalPosition.position = Vector3.right;
        Enter<HospitalTrigger>();
        Assert.Equal(Vector3.right, game.player.transform.position);

        level.MRIBaseOnPosition();
        // Before MRI, the first object in objectsToDisableBeforerMRI must be hidden as well as the
        // swapped lists.
        Assert.True(Swapped(level, "BeforeMRI") && !level.objectsToDisableBeforerMRI[0].activeSelf && On(Modules.MRI));
        level.MRICompleteSuccessfully();
        After(2, () => Swapped(level, "AfterMRI"));
        Objective("Follow the arrows and take the boy to doctor room");
        level.EnableHeadBandageModule();
        Assert.True(Swapped(level, "BeforeHeadBanadge") && On(Modules.HEADBANDAGE));
        level.HeadBandageSuccessful();
        Assert.True(Swapped(level, "AfterHeadBanadge"));
        level.LevelComplete();
        Report("Minor injury on head", "Bed rest for 2 week", true, 3);
    }

    [Fact]
    public void L5_HeatStrokeChain()
    {
        var level = Start<HeatStrokeScene>(4);
        level.heightModule = Module(Modules.HEIGHT);
        level.EnableHeightMeasurementmodule();
        Assert.True(Swapped(level, "heightObjectsToEnable") && level.heightModule.activeSelf);
        level.HeightCalculationSuccessful();
        After(4, () => Swapped(level, "heightObjectsToEnableAfterCalculation"));
        After(4, () => On(Modules.WEIGHT));
        // Shown first so that EnableWeightCalculationDialogue's hiding of it is visible.
        level.bloodpressureDialogue.SetActive(true);
        level.EnableWeightCalculationDialogue();
        Assert.True(!level.bloodpressureDialogue.activeSelf && level.weightCalculationDialogueManager.activeSelf);

        // Given a clip and played so that WeightCalculated's stop of the looping click is visible.
        var click = SoundManager.instance.efxLoopingSource;
        click.clip = new AudioClip();
        click.Play();
        level.WeightCalculated();
        Assert.True(!click.isPlaying && level.weightObjectsToEnableAfterCalculation[0].activeSelf);
        After(4, () => !level.weightObjectsToDisableAfterCalculation[0].activeSelf && On(Modules.BLOODTEST));
        level.BloodGroupCalculated();
        After(4, () => On(Modules.BLOODPRESSURE));

        // These stored values feed the report texts: 32.5 and 140 appear as written, and 120 and
        // 80 appear as H: 120 L: 80.
        PlayerPrefsManager.Weight = 32.5f;
        PlayerPrefsManager.Height = 140;
        PlayerPrefsManager.BloodPressureHigh = 120;
        PlayerPrefsManager.BloodPressureLow = 80;
        level.BloodPressureCalculationSuccessful();
        After(4, () => Swapped(level, "bloodPressureObjectsToEnableAfterCalculation"));
        After(3, () => ReportManager.instance.report.activeSelf);
        Assert.Equal(new[] { "32.5", "140", "H: 120 L: 80", "Leg Injured" }, new[] { level.weightText, level.heightText, level.bloodPressureText, level.diagnoseText }.Select(text => text.text));
        Assert.True(level.saveBtnLevelComplete.activeSelf && !level.heightModule.activeSelf);
        level.LevelComplete();
        // The level complete panel should appear 5 s after LevelComplete.
        After(5, () => game.levelCompletePanel.activeSelf);
    }
}
