/*
 * Drives trigger, follower and IK components by sending OnTriggerEnter, OnTriggerExit or
 * OnCollisionEnter from named colliders, then checking the scene after set delays. Most triggers
 * react to an object named "Player" and call into the SchoolDoctorGameManager from StartGameplay,
 * whose joystick, fade image, objective and result panels are checked. AssertAfter pins each delay
 * to within one frame, and ModuleOn reads which measurement module ModulesManager has switched on.
 */
using PopulationEngine;
using UnityEngine;
using UnityEngine.AI;
using UnityStandIn;
using Xunit;

public class TriggerTests : GameTest
{
    /// <summary>
    /// Records the transform of the last instance woken, so the test can find where a spawned copy
    /// of explodeFX appeared.
    /// </summary>
    class Spawned : MonoBehaviour { public static Transform last; void Awake() => last = transform; }

    /// <summary>
    /// Triggers match the entering object by name, so the collider's object name decides whether it
    /// counts.
    /// </summary>
    static Collider Enter(Component trigger, string name = "Player")
    {
        var other = Scenes.Make<BoxCollider>(name);
        trigger.SendMessage("OnTriggerEnter", other);
        return other;
    }

    static bool ModuleOn(Modules type) =>
        System.Array.Exists(ModulesManager.instance.moduleType, m => m.activeSelf && m.GetComponent<ModuleType>().type == type);

    static Transform Stick(SchoolDoctorGameManager game) => game.leftJoystick.GetComponent<LeftJoystick>().stick;

    /// <summary>
    /// Checks that the condition is still false 0.02 s before the deadline and true one frame
    /// later; for 4 s that means Run(3.98), then Frame.
    /// </summary>
    static void AssertAfter(float seconds, System.Func<bool> done)
    {
        Host.Run(seconds - 0.02f);
        Assert.False(done());
        Host.Frame();
        Assert.True(done());
    }

    static void AssertPlaced(SetAnimationParentAndPosition place)
    {
        Assert.Same(place.newPosition, place.objectToAnimate.transform.parent);
        Assert.Equal(place.newPosition.position, place.objectToAnimate.transform.position);
    }

    /// <summary>
    /// ObjectiveOK runs first so levelObjective starts hidden, and the stick is moved to (1, 1, 1)
    /// so a reset to zero is visible.
    /// </summary>
    static LevelInfo MakeLevelInfo(SchoolDoctorGameManager game)
    {
        game.ObjectiveOK();
        var info = Scenes.Make<LevelInfo>("LevelInfo");
        info.gameObject.AddComponent<BoxCollider>();
        info.triggerObjectName = "Player";
        info.nextObjective = "Go to x-ray";
        Scenes.Wire(info);
        var place = info.updatePosition;
        Scenes.Wire(place);
        place.animationString = "sit";
        place.EnableAnimation = true;
        place.newPosition.position = new Vector3(3, 0, 4);
        Stick(game).localPosition = Vector3.one;
        Host.Frame();
        return info;
    }

    [Fact]
    public void T1_LevelInfoAdvancesTheLevelAndTheFinishCompletesIt()
    {
        var game = StartGameplay(1);
        var info = MakeLevelInfo(game);
        // Entering resets the stick, disables the collider, swaps objects, places the character
        // with "sit" set and shows the fade, then shows the next objective after 4 s.
        Enter(info);
        Assert.Equal(Vector3.zero, Stick(game).localPosition);
        Assert.False(info.GetComponent<BoxCollider>().enabled);
        Assert.False(info.objectsToDisable[0].activeSelf);
        Assert.True(info.objectsToEnable[0].activeSelf);
        AssertPlaced(info.updatePosition);
        Assert.True(info.updatePosition.animator.GetBool("sit"));
        Assert.True(game.fadeImage.activeSelf);
        AssertAfter(4, () => game.levelObjective.activeSelf);
        Assert.Equal(info.nextObjective, game.objectiveText.text);

        game.ObjectiveOK();
        var finish = Scenes.Make<LevelCompleteTrigger>("Finish");
        finish.objectToTrigger = "Player";
        // The finish shows the complete panel after 1 s and switches the camera to follow
        // velocity.
        Enter(finish);
        AssertAfter(1, () => game.levelCompletePanel.activeSelf);
        Assert.True(game.autoCam.FollowVelocity);
    }

    [Fact]
    public void AmbulanceTriggerShowsTheObjectiveAtOnceAndACrashFails()
    {
        var game = StartGameplay(0);
        var info = MakeLevelInfo(game);
        info.ambulanceTrigger = true;
        // With ambulanceTrigger set, "Kid" still resets the stick but swaps nothing; "Player" then
        // shows the objective at once with no fade.
        Enter(info, "Kid");
        Assert.Equal(Vector3.zero, Stick(game).localPosition);
        Assert.True(info.objectsToDisable[0].activeSelf);
        Enter(info);
        Assert.True(game.levelObjective.activeSelf);
        Assert.False(game.fadeImage.activeSelf);

        game.ObjectiveOK();
        var road = Scenes.Make<LevelFailedTrigger>("Road");
        road.objectToTrigger = "Player";
        // The colliding object is named "AMbulance", and the fail panel must still appear after
        // 0.5 s.
        road.SendMessage("OnCollisionEnter", new Collision(Scenes.Make<BoxCollider>("AMbulance")));
        AssertAfter(0.5f, () => game.levelFailedPanel.activeSelf);
    }

    [Fact]
    public void FadeSwapsObjectsLaterAndPlacingStartsTheWeightModule()
    {
        var game = StartGameplay(4);
        game.ObjectiveOK();
        var fade = Scenes.Make<EnableObjectsAfterFade>("Fade");
        var collider = fade.gameObject.AddComponent<BoxCollider>();
        fade.triggerObjectName = "Player";
        Scenes.Wire(fade);
        Host.Frame();
        // Entering shows the fade and disables the collider; the objects swap 0.5 s later.
        Enter(fade);
        Assert.True(game.fadeImage.activeSelf);
        Assert.False(collider.enabled);
        AssertAfter(0.5f, () => fade.objectsToEnable[0].activeSelf);
        Assert.False(fade.objectsToDisable[0].activeSelf);

        // The fade is hidden first so showing it again can only come from placing the object,
        // which also turns on the weight module.
        game.fadeImage.SetActive(false);
        var place = Scenes.Make<SetAnimationParentAndPosition>("Scale");
        place.checkTrigger = place.enableFadeImage = true;
        place.triggerObjName = "Player";
        Scenes.Wire(place);
        Enter(place);
        Assert.True(game.fadeImage.activeSelf);
        AssertPlaced(place);
        Assert.True(ModuleOn(Modules.WEIGHT));
    }

    [Theory, InlineData(0), InlineData(2), InlineData(3), InlineData(4)]
    public void PlaceTriggersCallTheLevelThatExists(int number)
    {
        var player = StartGameplay(number).player.transform;
        var school = Scenes.Make<SchoolTrigger>("School");
        var kid = Scenes.Make<DefibKidTrigger>("Kid");
        var hospital = Scenes.Make<HospitalTrigger>("Hospital");
        school.triggerObjectName = kid.triggerObjectName = hospital.triggerObjectName = "Player";
        // Levels 2 and 3 pass the school, which moves the player to zero; the player is then moved
        // to (1, 1, 1) so the later move back is visible. For example, level 3 enters the school,
        // kid, CPR and hospital triggers and ends with ECG and CPR on; level 4 enters only the
        // height trigger, leaves the player in place and turns on HEIGHT.
        bool hasSchool = number == 2 || number == 3;
        if (hasSchool)
        {
            Enter(school);
            Assert.Equal(Vector3.zero, player.position);
            player.position = Vector3.one;
            Enter(kid);
        }
        if (number == 3) Enter(Scenes.Make<CPRTrigger>("CPR"));
        if (number == 4) Enter(Scenes.Make<EnableHeightMeasurementOnTrigger>("Height"));
        else Enter(number == 2 ? Scenes.Make<HospitalTriggerDefib>("Hospital") : hospital);
        Assert.Equal(number < 4, player.position == Vector3.zero);
        Assert.Equal(hasSchool, ModuleOn(Modules.ECG));
        Assert.Equal(number == 3, ModuleOn(Modules.CPR));
        Assert.Equal(number == 4, ModuleOn(Modules.HEIGHT));
    }

    [Fact]
    public void T2_GateDoorAndDestroyerReactToWhatEnters()
    {
        var gate = Scenes.Make<GateTrigger>("Gate");
        gate.animator = gate.gameObject.AddComponent<Animator>();
        var gateCollider = gate.gameObject.AddComponent<BoxCollider>();
        // "Car" opens the gate; leaving closes it and disables its collider.
        var car = Enter(gate, "Car");
        Assert.True(gate.animator.GetBool("openGate"));
        gate.SendMessage("OnTriggerExit", car);
        Assert.False(gate.animator.GetBool("openGate"));
        Assert.False(gateCollider.enabled);

        var door = Scenes.Make<DoorOpen>("Door");
        var doorThings = door._ThingstoOnOff;
        // Within 1 s the door turns 90° about Y, its "On" light comes on and its "Off" wall goes
        // off.
        doorThings.On = new[] { Scenes.Make("Light", null, false) };
        doorThings.Off = new[] { Scenes.Make("Wall") };
        Host.Frame();
        Enter(door);
        Host.Run(1);
        Assert.Equal(Quaternion.Euler(0, 90, 0), door.transform.rotation);
        Assert.True(doorThings.On[0].activeSelf);
        Assert.False(doorThings.Off[0].activeSelf);

        var destroyer = Scenes.Make<Destroyer>("Destroyer");
        destroyer.explodeFX = Scenes.Make<Spawned>("Explosion").gameObject;
        var npc = Scenes.Make<NPCEvents>("Npc");
        var spot = npc.transform.position = new Vector3(4, 0, 2);
        // Only the NPC is destroyed; the frame lets Unity's deferred Destroy finish, and the
        // explosion must spawn where the NPC stood.
        destroyer.SendMessage("OnTriggerEnter", npc.gameObject.AddComponent<BoxCollider>());
        var bystander = Enter(destroyer, "Bystander");
        Host.Frame();
        Assert.True(npc == null);
        Assert.True(bystander != null);
        Assert.Equal(spot, Spawned.last.position);
    }

    [Fact]
    public void CameraFollowerAndListenerTrackThePlayerEachFrame()
    {
        var player = Scenes.Make("Player").transform;
        player.position = new Vector3(10, 0, 0);
        var cam = Scenes.Make<CamLookat>("Camera");
        cam.Target = player;
        var agent = Scenes.Make<NavMeshAgent>("Nurse");
        agent.gameObject.AddComponent<FollowTarget>().player = player;
        // This FollowTarget has no player or agent, and the frame updates must still run without
        // it.
        Scenes.Make<FollowTarget>("Idle");
        Scenes.Make<CreateAudioListener>("Listener").parent = player;
        // After 8 s the agent stands on the player, the camera's forward is the player's
        // normalized position, and the listener child sits at the player's position.
        Host.Run(4);
        player.position = new Vector3(10, 0, 10);
        Host.Run(4);
        Assert.Equal(player.position, agent.transform.position);
        Assert.Equal(player.position.normalized, cam.transform.forward);
        Assert.NotNull(player.GetChild(0).GetComponent<AudioListener>());
        Assert.Equal(player.position, player.GetChild(0).position);
    }

    /// <summary>Wires the hand targets (children in field order).</summary>
    static void Hands(Component owner)
    {
        // Child 0 is the left-hand target moved to (-1, 0, 0), and child 1 is the right-hand
        // target turned 90° about Y.
        Scenes.Wire(owner);
        owner.transform.GetChild(0).position = Vector3.left;
        owner.transform.GetChild(1).rotation = Quaternion.Euler(0, 90, 0);
    }

    /// <summary>
    /// At weight 1 each hand's IK position and rotation must match its target; leftChild 1 means
    /// the component takes its left-hand target from the second child.
    /// </summary>
    static void AssertHands(Component owner, float weight, int leftChild = 0)
    {
        var animator = owner.GetComponent<Animator>();
        foreach (var (goal, child) in new[] { (AvatarIKGoal.LeftHand, leftChild), (AvatarIKGoal.RightHand, 1 - leftChild) })
        {
            var target = owner.transform.GetChild(child);
            Assert.Equal((weight, weight), (animator.GetIKPositionWeight(goal), animator.GetIKRotationWeight(goal)));
            if (weight == 1) Assert.Equal((target.position, target.rotation), (animator.GetIKPosition(goal), animator.GetIKRotation(goal)));
        }
    }

    [Fact]
    public void HandIKPinsBothHandsAndTheDefibFlagClearsItself()
    {
        var bp = Scenes.Make<BPIK>("Doctor");
        var ik = Scenes.Make<Animator>("Nurse").gameObject.AddComponent<CustomAnimatorIK>();
        var setter = Scenes.Make<Animator>("DefibNurse").gameObject.AddComponent<DefibNurseIKSetter>();
        Hands(bp);
        Hands(ik);
        Hands(setter);
        var nurse = setter.gameObject.AddComponent<DefibNusrseAnimator>();
        // CustomAnimatorIK pins the hands only with lE set, and BPIK follows Ischeck.
        ik.lE = true;
        bp.Ischeck(true);
        Host.Frame();
        AssertHands(bp, 1);
        AssertHands(ik, 1, 1);
        AssertHands(setter, 1);
        bp.Ischeck(false);
        Host.Frame();
        AssertHands(bp, 0);

        // CanDefib(true) sets "canDefib", which must clear itself after 0.1 s.
        nurse.CanDefib(true);
        AssertAfter(0.1f, () => !nurse.GetComponent<Animator>().GetBool("canDefib"));
    }
}
