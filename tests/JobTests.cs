/*
 * Drives the game through the GameTest helpers, one job per test: a level is loaded with
 * Scenes.StartLevel or Play, input arrives as touches, keys and clicks with a frame run after
 * each, and results are read from GameManager, the vehicle scripts, PlayerPrefs, the engine log
 * and the GUI items drawn on the last frame. Touch coordinates are pixels on the 1280 by 720
 * screen with y counted from the bottom, while GUI rectangles count y from the top, which is why
 * Press flips the y of a drawn button before clicking it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, through the scenes that the example builds.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Each level from 2 to 10 is loaded in turn, and after one frame the goal screen must list the
    /// title, that level's goal lines and the tap prompt, with no other level's object set present.
    /// </summary>
    [Fact]
    public void J1_EachLevelKeepsOnlyItsObjectsAndShowsItsGoalUntilATap()
    {
        // Levels reuse these lines: a single-goal level shows hole or truck, the two-phase levels
        // show from and loaded, and level 10 shows all three.
        string hole = "Fill the Hole with Sand", truck = "Load the Sand into Truck", from = "Fill the Hole from the", loaded = "Sand loaded in the Truck";
        var goals = new Dictionary<int, string[]> {
            { 2, new[] { hole } }, { 3, new[] { hole } }, { 4, new[] { truck } }, { 5, new[] { from, loaded } }, { 6, new[] { truck } },
            { 7, new[] { from, loaded } }, { 8, new[] { truck } }, { 9, new[] { from, loaded } }, { 10, new[] { truck, from, loaded } } };
        foreach (var goal in goals)
        {
            Scenes.StartLevel(goal.Key);
            Scenes.Frames(1);
            // Every other LevelNObjects0 set must be gone, so a set left active from a different
            // level fails here.
            for (int set = 2; set <= 10; set++) Assert.Equal(set == goal.Key, GameObject.Find("Level" + set + "Objects0") != null);
            var labels = new List<string> { "Sand Excavator Operation" };
            labels.AddRange(goal.Value);
            labels.Add("Tap to Start Playing");
            // The list comparison is element by element, so a missing, extra or reordered label
            // fails as well as a wrong text.
            Assert.Equal(labels, GUI.drawn.FindAll(d => d.kind == "label").ConvertAll(d => d.text));
        }
        // The loop ends on level 10, still on its goal screen, where the excavator's button set
        // has not been instantiated yet.
        Assert.Null(GameObject.Find("ButtonsExc(Clone)"));
        Touch(0, 640, 360, TouchPhase.Began);
        Scenes.Frames(1);
        Assert.True(Game.isGamePlay);
        Assert.NotNull(GameObject.Find("ButtonsExc(Clone)"));
        // After the tap the listener volume is 1; J7 shows how the Sound pref moves it.
        Assert.Equal(1, AudioListener.volume);

        Scenes.StartLevel(1);
        Scenes.Frames(1);
        // Level 1 shows a three-step route instead of the goal list used by the higher levels.
        foreach (string line in new[] { "Drive the Truck to the Loading Point", "Load the Excavator into Truck", "Drive the Truck to the Construction Site" })
            Assert.True(Shows(line));
        Key(KeyCode.C);
        // A C press and one frame leave the game in play here, with no tap on the goal screen.
        Assert.True(Game.isGamePlay);

        // A scene that already holds its button set under the name Buttons: the truck takes it.
        Scenes.StartLevel(1);
        ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("ButtonsTruck", typeof(GameObject)))).name = "Buttons";
        Scenes.Frames(1);
        Touch(0, 640, 360, TouchPhase.Began);
        StartEngine();
        Assert.True(Truck.started);
        // The CarON tap at 640,70 lands on the button inside the renamed set, so its removal under
        // the Buttons path, together with no ButtonsTruck clone, shows the existing set was used.
        Assert.Null(GameObject.Find("Buttons/CarON"));
        Assert.Null(GameObject.Find("ButtonsTruck(Clone)"));
    }

    /// <summary>
    /// Escape, or a touch at 1220,660, pauses; button style 24 resumes, 18 reloads the same level
    /// and 20 leads to the screen with styles 29 and 30.
    /// </summary>
    [Fact]
    public void J2_PauseFreezesAndHidesTheButtonsUntilResumeThenRestartReloads()
    {
        Play(3);
        StartEngine();
        GameObject buttons = GameObject.Find("ButtonsExc(Clone)");
        Key(KeyCode.Escape);
        // HasButton reads what the last frame drew, so a frame runs after the key before the pause
        // buttons are checked.
        Scenes.Frames(1);
        Assert.Equal(0, Time.timeScale);
        // The on-screen button set is hidden while paused and shown again on resume.
        Assert.False(buttons.activeSelf);
        Assert.True(HasButton(24) && HasButton(18) && HasButton(20));
        Press(24);
        Scenes.Frames(1);
        Assert.Equal(1, Time.timeScale);
        Assert.True(buttons.activeSelf);

        Touch(0, 1220, 660, TouchPhase.Began);
        Assert.True(Game.isPause && HasButton(24));
        // The old GameManager is kept so the reload can be shown to have built a new one.
        GameManager before = Game;
        Press(18);
        // The reload is checked through the engine log, where LoadLevel records the scene index.
        Assert.Contains("LoadLevel 3", Engine.Log);
        Assert.NotSame(before, Game);

        Key(KeyCode.Escape);
        Press(20);
        Scenes.Frames(1);
        Assert.True(HasButton(29) && HasButton(30));

        // Scene 2 before the truck has made its button set: the back key still pauses.
        Scenes.StartLevel(1);
        // The truck's script is switched off before it has run a frame, so the pause here cannot
        // depend on its button set.
        Truck.enabled = false;
        Key(KeyCode.Escape);
        Assert.True(Game.isPause);
    }

    /// <summary>
    /// Game over is forced through the flag; three frames are run so that a pref written on every
    /// frame would show in the log more than once.
    /// </summary>
    [Fact]
    public void J3_GameOverShowsRestartAndMenuAndWritesItsPrefOnce()
    {
        Play(3);
        Game.isGameOver = true;
        Scenes.Frames(3);
        Assert.True(HasButton(23) && HasButton(18) && HasButton(20));
        Assert.Equal(0, Time.timeScale);
        // Assert.Single fails on zero or two matches, so the GameOver pref must be written exactly
        // once.
        Assert.Single(Engine.Log.FindAll(l => l == "PlayerPrefs GameOver = 1"));
        Press(18);
        Assert.Contains("LoadLevel 3", Engine.Log);
    }

    /// <summary>
    /// LevelClear is a request flag: one frame turns it into isLevelClear and resets it, then the
    /// unlock and the Next button follow.
    /// </summary>
    [Fact]
    public void J4_TheLevelClearRequestUnlocksAndNextLoadsTheNextLevel()
    {
        Play(3);
        Game.LevelClear = true;
        Scenes.Frames(1);
        Assert.True(Game.isLevelClear);
        Assert.False(Game.LevelClear);
        // For level 3 the unlock value is 3; RuleTests covers the rule by level.
        Assert.Equal(3, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.True(HasButton(22) && HasButton(19));
        Press(19);
        Scenes.Frames(1);
        // Next (style 19) both stores and applies level 4.
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(4, Game.Level);
    }

    /// <summary>
    /// From the pause menu (style 20), 29 opens the store page and 30 stores RateUs; either way
    /// scene 1 loads, and once RateUs is 1 the prompt is skipped.
    /// </summary>
    [Fact]
    public void J5_TheRatePromptOpensTheStoreOrWaitsAndNeverReturnsOnceRated()
    {
        Play(3);
        Key(KeyCode.Escape);
        Press(20);
        Scenes.Frames(1);
        Press(29);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.sandexcavator", Engine.Log);
        Assert.Contains("LoadLevel 1", Engine.Log);

        Play(3);
        Key(KeyCode.Escape);
        Press(20);
        Scenes.Frames(1);
        // The log is cleared so the following Contains checks only see what this press caused.
        Engine.Log.Clear();
        Press(30);
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.Contains("LoadLevel 1", Engine.Log);

        Engine.Log.Clear();
        Key(KeyCode.Escape);
        Press(20);
        // With RateUs stored, the menu press loads scene 1 at once, and the frame after draws no
        // store button.
        Assert.Contains("LoadLevel 1", Engine.Log);
        Scenes.Frames(1);
        Assert.False(HasButton(29));
    }

    /// <summary>
    /// Run for levels 2 and 4, each with its own pair of instruction lines and a line from the
    /// other level that must not appear.
    /// </summary>
    [Theory]
    [InlineData(2, "Click the Lock button", "to activate Excavator Controls", "Click the Truck button")]
    [InlineData(4, "Click the Truck button", "and drive the truck here.", "Click the Lock button")]
    public void J6_TheFirstExcavatorInTheInstructionTriggerFreezesTimeAndShowsTheLevelsInstructionUntilATap(int level, string first, string second, string other)
    {
        Play(level);
        GameObject trigger = GameObject.Find("Instruction"), excavator = GameObject.Find("HydraulicExcavatorPrefab");
        // The truck entering first shows that only the excavator sets off the instruction.
        Engine.Send("OnTriggerEnter", GameObject.Find("TipperDumpTruckPrefab"), trigger);
        Assert.False(Game.isInstruction);
        Engine.Send("OnTriggerEnter", excavator, trigger);
        Scenes.Frames(1);
        // Time stays frozen while the instruction is up, until the tap restores it.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shows(first) && Shows(second) && Shows("Tap to Continue"));
        Assert.False(Shows(other));
        Touch(0, 640, 360, TouchPhase.Began);
        Assert.False(Game.isInstruction);
        Assert.Equal(1, Time.timeScale);
        // A second entry by the excavator shows nothing, so the instruction appears once per load.
        Engine.Send("OnTriggerEnter", excavator, trigger);
        Assert.False(Game.isInstruction);
    }

    /// <summary>
    /// The timer starts at five minutes as minutes, seconds and hundredths; CarON plays the start
    /// sound at once and the running sound about two seconds later.
    /// </summary>
    [Fact]
    public void J7_CarOnStartsTimerAndSoundsAndTheSoundPrefMutes()
    {
        Play(3);
        CanControlScript c = Excavator;
        Assert.Equal("05:00:00", Field<string>(c, "levelTime"));
        StartEngine();
        Assert.True(c.started && c.soundManager[3].isPlaying);
        Assert.False(c.soundManager[0].isPlaying);
        // CarON is removed from the button set once tapped.
        Assert.Null(GameObject.Find("ButtonsExc(Clone)/CarON"));
        Scenes.Wait(2.1f);
        Assert.True(c.soundManager[0].isPlaying);
        // 300 seconds less about 2.1 elapsed is about 297.9, which prints as 04:57 plus
        // hundredths, so only the hundredths are left open.
        Assert.Matches("^04:57:[0-9][0-9]$", Field<string>(c, "levelTime"));

        // The Sound pref string maps FALSE to volume 0 and TRUE to volume 1, read on the first
        // frame of the level.
        foreach (string sound in new[] { "FALSE", "TRUE" })
        {
            PlayerPrefs.SetString("Sound", sound);
            Scenes.StartLevel(3);
            Game.enabled = false;
            Scenes.Frames(1);
            Assert.Equal(sound == "FALSE" ? 0 : 1, AudioListener.volume);
        }
    }

    /// <summary>
    /// Touches at 1195,115 work the accelerator, at 1055,90 the brake, and at 1200,315 the gear
    /// handle, which needs about a second to move.
    /// </summary>
    [Fact]
    public void J8_PedalsGearAndSpeed()
    {
        Play(3);
        StartEngine();
        CanControlScript c = Excavator;
        Touch(0, 1195, 115, TouchPhase.Moved);
        // At rest the pedal gives 7 torque; RuleTests shows it falling with speed.
        Assert.Equal(7f, c.RR.motorTorque, 3);
        Assert.Equal(0, c.FL.brakeTorque);
        Assert.NotNull(GameObject.Find("ButtonsExc(Clone)/AccTouched"));
        Touch(0, 1195, 115, TouchPhase.Ended);
        Assert.Equal(0, c.FL.motorTorque);
        // Releasing the accelerator cuts torque and sets 4000 brake torque on a front wheel.
        Assert.Equal(4000, c.FL.brakeTorque);
        Touch(0, 1055, 90, TouchPhase.Moved);
        Assert.Equal(20000, c.RL.brakeTorque);
        // The brake pedal applies 20000 brake torque and lights the brake halo, which goes out on
        // release.
        Assert.True(((Behaviour)c.halo1.GetComponent("Halo")).enabled);
        Touch(0, 1055, 90, TouchPhase.Ended);
        Assert.False(((Behaviour)c.halo2.GetComponent("Halo")).enabled);
        Scenes.Frames(1);
        // One frame after the brake is released a front wheel is left with 2000 brake torque.
        Assert.Equal(2000, c.FR.brakeTorque);

        c.FL.rpm = 300;
        Scenes.Frames(1);
        // Speed is 0.18 times the front-left rpm, so 300 rpm gives 54.
        Assert.Equal(54, c.CurrentSpeed);
        Touch(0, 1200, 315, TouchPhase.Began);
        Scenes.Wait(1);
        Assert.True(c.reverse);
        // A second gear tap, once the handle has finished moving, returns to forward.
        Touch(0, 1200, 315, TouchPhase.Began);
        Scenes.Wait(1);
        Assert.False(c.reverse);
    }

    /// <summary>
    /// A finger circles the wheel centred at 185.6,164 with radius 120, angles measured clockwise
    /// from straight up, for two full turns.
    /// </summary>
    [Fact]
    public void J9_TheSteeringWheelTurnsTheWheelsUpToItsLimitAndReturns()
    {
        Play(3);
        CanControlScript c = Excavator;
        var points = new List<Vector2>();
        // Ten angles per turn times two turns make 20 points, enough to pass the steering limit.
        for (int turn = 0; turn < 2; turn++)
            foreach (float a in new[] { 5f, 45, 90, 135, 175, 185, 225, 270, 315, 355 })
                points.Add(new Vector2(185.6f + 120 * (float)Math.Sin(a * Math.PI / 180), 164 + 120 * (float)Math.Cos(a * Math.PI / 180)));
        Touch(3, points[0].x, points[0].y, TouchPhase.Began);
        for (int i = 1; i < 5; i++) Touch(3, points[i].x, points[i].y, TouchPhase.Moved);
        Scenes.Frames(1);
        // Points 0 to 4 cover 5 to 175 degrees, a 170 degree turn of the wheel, which gives a
        // steer angle of 170 / 20 = 8.5.
        Assert.Equal(170 / 20f, c.FL.steerAngle, 2);
        for (int i = 5; i < points.Count; i++) Touch(3, points[i].x, points[i].y, TouchPhase.Moved);
        Scenes.Frames(1);
        // Past the limit the wheels hold at SteerMaxAngle / 20, and the front-left wheel model
        // turns 1.75 times that.
        Assert.Equal(c.SteerMaxAngle / 20, c.FR.steerAngle, 3);
        Assert.Equal(c.SteerMaxAngle / 20 * 1.75f, c.FL_Transform.localEulerAngles.y, 2);
        Touch(3, points[points.Count - 1].x, points[points.Count - 1].y, TouchPhase.Ended);
        Scenes.Wait(1);
        // After release the steer angle returns to 0 within a second.
        Assert.Equal(0, c.FL.steerAngle);
    }

    /// <summary>
    /// The horn at 810,70 plays sound 2; the camera button at 1120,660 acts on release,
    /// deactivating Camera0 and enabling Camera1.
    /// </summary>
    [Fact]
    public void J10_HornPlaysAndTheCameraButtonSwitchesTheView()
    {
        Play(3);
        StartEngine();
        CanControlScript c = Excavator;
        Touch(0, 810, 70, TouchPhase.Began);
        Assert.True(c.soundManager[2].isPlaying);
        Touch(0, 1120, 660, TouchPhase.Ended);
        Assert.Null(GameObject.Find("HydraulicExcavatorPrefab/CameraPositions/Camera0"));
        Assert.True(Find<Camera>("HydraulicExcavatorPrefab/CameraPositions/Camera1").enabled);
    }

    /// <summary>
    /// On level 1 a wall hit costs the truck 15 health and starts the health tint.
    /// </summary>
    [Fact]
    public void J11_HitsCostHealthRedLightsAndOffRoadWarn()
    {
        Play(1);
        CanControlScript c = Truck;
        GameObject truck = c.gameObject;
        Engine.Send("OnCollisionEnter", truck, GameObject.Find("Wall"));
        Assert.Equal(85, Field<float>(c, "truckHealth"));
        Assert.True(Field<bool>(c, "truckHealthLerp"));

        // Z 60 is past the light by J17's check; after 10.1 seconds the light is red, so leaving
        // its trigger marks a crossing that clears about 3 seconds later.
        truck.transform.position = new Vector3(0, 0, 60);
        Scenes.Wait(10.1f);
        Assert.True(Find<TrafficLights>("TrafficLight").redON);
        Engine.Send("OnTriggerExit", truck, GameObject.Find("TrafficLight"));
        Assert.True(c.trafficLightCrossed);
        Scenes.Wait(3.1f);
        Assert.False(c.trafficLightCrossed);

        // Off-road is set only after contact with the terrain has lasted a number of frames, so
        // the loop sends OnCollisionStay up to 251 times; the flag clears about 3 seconds later.
        for (int i = 0; i < 251 && !c.offRoad; i++)
        {
            Engine.Send("OnCollisionStay", truck, GameObject.Find("Terrain"));
            Scenes.Frames(1);
        }
        Assert.True(c.offRoad);
        Scenes.Wait(3.1f);
        Assert.False(c.offRoad);
    }

    /// <summary>
    /// addMarks shows a green +10 under the Canvas for about two seconds, while adjustMarks changes
    /// the marks with no popup.
    /// </summary>
    [Fact]
    public void J12_MarksPopUpAndTheLevelIsGraded()
    {
        Play(3);
        StartEngine();
        CanControlScript c = Excavator;
        Transform canvas = GameObject.Find("Canvas").transform;
        c.addMarks(10);
        UnityEngine.UI.Text popup = canvas.FindChild("Marks(Clone)").GetComponent<UnityEngine.UI.Text>();
        Assert.Equal("+10", popup.text);
        Assert.Equal(Color.green, popup.color);
        Scenes.Wait(2.1f);
        Assert.Null(canvas.FindChild("Marks(Clone)"));
        c.adjustMarks(45);
        Assert.Null(canvas.FindChild("Marks(Clone)"));
        // Marks are now 10 + 45 = 55, which grades D in green; completing also freezes GoalTimer.
        c.level_complete();
        float timer = c.GoalTimer;
        Scenes.Wait(1);
        Assert.Equal(timer, c.GoalTimer);
        Assert.Equal("D", Field<string>(c, "levelGrade"));
        Assert.Equal(Color.green, c.gradeStyle.normal.textColor);
    }

    /// <summary>
    /// Truck button at 210,660 hands control to the truck; a mouse click at 370,660 hands it back;
    /// the Lock button at 530,660 enables the arm controls.
    /// </summary>
    [Fact]
    public void J13_TheTruckTipperAndLockButtonsHandOverControl()
    {
        Play(3);
        StartEngine();
        Scenes.Wait(2);
        Touch(0, 210, 660, TouchPhase.Ended);
        Assert.False(Excavator.enabled);
        // The excavator's button set and camera positions are gone while the truck's camera
        // positions appear.
        Assert.Null(GameObject.Find("ButtonsExc(Clone)"));
        Assert.Null(GameObject.Find("HydraulicExcavatorPrefab/CameraPositions"));
        Assert.NotNull(GameObject.Find("TipperDumpTruckPrefab/CameraPositions"));
        Assert.True(Truck.enabled);
        Scenes.Frames(1);
        // The truck's button set appears only after the next frame.
        Assert.NotNull(GameObject.Find("ButtonsTruck(Clone)"));

        StartEngine();
        Input.Click(370, 660);
        Scenes.Frames(1);
        Assert.True(Excavator.enabled);
        Assert.False(Truck.enabled);
        Assert.NotNull(GameObject.Find("ButtonsExc(Clone)"));
        Assert.Null(GameObject.Find("ButtonsTruck(Clone)"));
        Assert.NotNull(GameObject.Find("HydraulicExcavatorPrefab/CameraPositions"));

        Touch(0, 530, 660, TouchPhase.Ended);
        Assert.True(Find<ExcavatorOperationScript>("HydraulicExcavatorPrefab").enabled);
    }

    /// <summary>
    /// B enters dig mode and N leaves it; each swaps joysticks for pedals, the arm sounds for the
    /// drive sounds, and frozen for free physics.
    /// </summary>
    [Fact]
    public void J14_DigModeSwapsControlsSoundsAndButtonsAndBack()
    {
        Play(3);
        StartEngine();
        CanControlScript c = Excavator;
        GameObject buttons = GameObject.Find("ButtonsExc(Clone)");
        AudioSource[] dig = GameObject.Find("SoundManager/ExcavatorSounds").GetComponentsInChildren<AudioSource>();
        Key(KeyCode.B);
        Scenes.Frames(1);
        Assert.NotNull(GameObject.Find("Joysticks"));
        Assert.True(Array.TrueForAll(dig, s => s.enabled));
        Assert.True(Array.TrueForAll(c.soundManager, s => !s.enabled));
        Assert.False(buttons.transform.FindChild("Acc").GetComponent<GUITexture>().enabled);
        Assert.True(buttons.transform.FindChild("Lockoff").GetComponent<GUITexture>().enabled);
        Assert.False(c.enabled);
        // In dig mode the drive script is off and the body is fully frozen, so the machine cannot
        // roll while digging.
        Assert.Equal(RigidbodyConstraints.FreezeAll, c.GetComponent<Rigidbody>().constraints);

        Key(KeyCode.N);
        Assert.Null(GameObject.Find("Joysticks"));
        Assert.True(Array.TrueForAll(dig, s => !s.enabled));
        // Leaving dig mode restarts the running sound.
        Assert.True(c.enabled && c.soundManager[0].isPlaying);
        Assert.False(buttons.transform.FindChild("Lockoff").GetComponent<GUITexture>().enabled);
        Assert.Equal(RigidbodyConstraints.None, c.GetComponent<Rigidbody>().constraints);

        Key(KeyCode.B);
        // The Lock button also leaves dig mode here and stores ResumeSound as 1.
        Touch(0, 530, 660, TouchPhase.Ended);
        Assert.True(c.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("ResumeSound"));
    }

    /// <summary>
    /// In dig mode the left stick, whose pad is centred at 288,218, works the dipper arm and body
    /// swing, and the right stick, centred at 1056,218, works the boom and bucket; each plays its
    /// own sound only while moving.
    /// </summary>
    [Fact]
    public void J15_TheJoysticksAndEditorKeysWorkTheArm()
    {
        Play(3);
        Key(KeyCode.B);
        Scenes.Frames(1);
        var op = Find<ExcavatorOperationScript>("HydraulicExcavatorPrefab");
        float dipper = op.MovableArm.rotation.eulerAngles.z, boom = op.ExcavatorArmParent.rotation.eulerAngles.z;
        Touch(1, 288, 370, TouchPhase.Began);
        Scenes.Wait(1);
        // Held up for one second the dipper turns about 15 degrees; the half-degree margin allows
        // for frame timing.
        Assert.InRange(op.MovableArm.rotation.eulerAngles.z, dipper + 14.5f, dipper + 15.5f);
        Assert.True(op.ExcavatorSounds[4].isPlaying);
        Touch(1, 288, 370, TouchPhase.Ended);
        Assert.False(op.ExcavatorSounds[4].isPlaying);
        Touch(1, 440, 218, TouchPhase.Began);
        Scenes.Wait(1);
        // The body swing starts from 0, so its y angle is checked directly.
        Assert.InRange(op.ExcavatorBodyParent.eulerAngles.y, 14.5f, 15.5f);
        Assert.True(op.ExcavatorSounds[2].isPlaying);
        Touch(1, 440, 218, TouchPhase.Ended);
        Touch(2, 1056, 80, TouchPhase.Began);
        Scenes.Wait(1);
        Assert.InRange(op.ExcavatorArmParent.rotation.eulerAngles.z, boom + 9.5f, boom + 10.5f);
        Assert.True(op.ExcavatorSounds[1].isPlaying);
        Touch(2, 1056, 80, TouchPhase.Ended);

        Application.platform = RuntimePlatform.WindowsEditor;
        dipper = op.MovableArm.rotation.eulerAngles.z;
        boom = op.ExcavatorArmParent.rotation.eulerAngles.z;
        for (int i = 0; i < 50; i++)
        {
            Input.SetAxis("Vertical", -1);
            Scenes.Frames(1);
        }
        Assert.InRange(op.MovableArm.rotation.eulerAngles.z, dipper - 15.5f, dipper - 14.5f);
        for (int i = 0; i < 50; i++)
        {
            Input.SetAxis("Vertical", 1);
            Input.PressKey(KeyCode.I);
            Scenes.Frames(1);
        }
        Assert.InRange(op.ExcavatorArmParent.rotation.eulerAngles.z, boom - 10.5f, boom - 9.5f);

        Touch(0, 1220, 660, TouchPhase.Began);
        Assert.True(Game.isPause);
        Touch(0, 1120, 660, TouchPhase.Ended);
        // Pause and the camera button still work in dig mode.
        Assert.NotNull(GameObject.Find("HydraulicExcavatorPrefab/CameraPositions/Camera1"));
    }

    /// <summary>
    /// Each of three loads is dug from its own pile and dumped in the hole, where it shows as
    /// HoleSandN after 1.6 seconds.
    /// </summary>
    [Fact]
    public void J16_ThreeLoadsDugAndDumpedInTheHoleClearTheLevel()
    {
        Play(3);
        Key(KeyCode.B);
        Scenes.Frames(1);
        GameObject bucket = GameObject.Find("Bucket"), hole = GameObject.Find("Hole");
        GameObject load = bucket.transform.FindChild("ExcSand").gameObject;
        for (int n = 1; n <= 3; n++)
        {
            Dig(bucket, "Sand" + n);
            Assert.True(load.activeSelf);
            // The SnowinBucket pref is 1 while the bucket holds sand and 0 after the dump.
            Assert.Equal(1, PlayerPrefs.GetInt("SnowinBucket"));
            Dump(load, hole);
            Assert.Equal(0, PlayerPrefs.GetInt("SnowinBucket"));
            Scenes.Wait(1.6f);
            Assert.False(load.activeSelf);
            Assert.NotNull(GameObject.Find("HoleSand" + n));
            // The bucket leaves the hole before the next load, so every dump begins with a fresh
            // entry.
            Engine.Send("OnTriggerExit", bucket, hole);
        }
        Assert.True(Game.isLevelClear);
        // Clearing after the third fill sets doneOnce on the bucket's picker.
        Assert.True(bucket.GetComponent<BucketPickerScript>().doneOnce);
    }

    /// <summary>
    /// The light starts green, turns red after about 10 seconds and green again after 10 more; z 60
    /// counts as past it and z 40 does not.
    /// </summary>
    [Fact]
    public void J17_TheTrafficLightCyclesAndTellsWhatIsPastIt()
    {
        Scenes.StartLevel(1);
        TrafficLights light = Find<TrafficLights>("TrafficLight");
        Assert.False(light.redON);
        Scenes.Wait(10.1f);
        Assert.True(light.redON);
        Scenes.Wait(10);
        Assert.False(light.redON);
        Assert.True(light.CheckPlayerPosition(new Vector3(0, 0, 60)));
        Assert.False(light.CheckPlayerPosition(new Vector3(0, 0, 40)));
    }

    /// <summary>
    /// With DestCount unset the arrow stays unturned; set to 1 or 2, within 5 seconds it points at
    /// that destination, a dot product above 0.99 meaning within about 8 degrees.
    /// </summary>
    [Fact]
    public void J19_TheArrowTurnsTowardTheChosenDestination()
    {
        Scenes.StartLevel(1);
        Transform arrow = GameObject.Find("Arrow").transform;
        Scenes.Wait(1);
        Assert.Equal(Quaternion.identity, arrow.rotation);
        foreach (int dest in new[] { 1, 2 })
        {
            PlayerPrefs.SetInt("DestCount", dest);
            Scenes.Wait(5);
            Vector3 to = (GameObject.Find("Destination" + dest).transform.position - arrow.position).normalized;
            Assert.True(Vector3.Dot(arrow.forward, to) > 0.99f);
        }
    }

    /// <summary>
    /// The lift button at 100,120 pushes up with force 10 while it is held, even after the finger
    /// slides to 600 and back; a second finger at 300,120 leaves force 0.
    /// </summary>
    [Fact]
    public void J20_TheLiftButtonsPushWhileHeldAndTheStartButtonGoes()
    {
        Scenes.StartLevel(1);
        Rigidbody lift = Find<Rigidbody>("Lift");
        Touch(0, 100, 120, TouchPhase.Began);
        Touch(0, 100, 120, TouchPhase.Stationary);
        Assert.Equal(10, lift.force.y);
        Touch(0, 600, 120, TouchPhase.Moved);
        Touch(0, 100, 120, TouchPhase.Stationary);
        Assert.Equal(10, lift.force.y);
        Touch(1, 300, 120, TouchPhase.Began);
        Touch(1, 300, 120, TouchPhase.Moved);
        Assert.Equal(0, lift.force.y);
        Assert.True(GUI.drawn.Exists(d => d.text == "heli button"));
        // A touch at 1090,120 removes the heli button label.
        Touch(0, 1090, 120, TouchPhase.Began);
        Assert.False(GUI.drawn.Exists(d => d.text == "heli button"));
    }

    /// <summary>
    /// The frame rate is capped at 60 and a label shows the count of the previous second, 0 before
    /// any window ends.
    /// </summary>
    [Fact]
    public void J21_TheFrameRateIsCappedAndCountedEachSecond()
    {
        Scenes.StartLevel(3);
        Scenes.Frames(1);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.True(Shows("FPS = 0"));
        Scenes.Wait(1.1f);
        // The first window runs from the Start frame to one second after it, and adds one.
        Assert.True(Shows("FPS = 52") || Shows("FPS = 51"));
    }

    /// <summary>
    /// Checked one second into level 1: the background scales to the screen, the road texture
    /// scrolls, the bus moves and its tyres turn, the sign is green, and the follower is past z 90.
    /// </summary>
    [Fact]
    public void J22_SceneryMoves()
    {
        Scenes.StartLevel(1);
        Scenes.Wait(1);
        Assert.Equal(new Vector3(1280, 720, 1), GameObject.Find("Background").transform.localScale);
        Assert.Equal(1f, GameObject.Find("Road").GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y, 3);
        Assert.Equal(5, GameObject.Find("Bus").transform.position.z, 3);
        Assert.NotEqual(Quaternion.identity, GameObject.Find("Bus/Tyre1").transform.localRotation);
        Assert.Equal(1f, GameObject.Find("Sign").GetComponent<Renderer>().material.color.g, 2);
        Assert.True(GameObject.Find("Follower").transform.position.z > 90);
        Transform marker = GameObject.Find("ArrowMarker").transform;
        float low = 400, high = 0;
        for (int i = 0; i < 150; i++)
        {
            Scenes.Frames(1);
            low = Math.Min(low, marker.position.y);
            high = Math.Max(high, marker.position.y);
        }
        // Over 150 frames the marker bobs between about 303.5 and 305.
        Assert.InRange(low, 303.4f, 303.6f);
        Assert.InRange(high, 304.9f, 305.1f);
        Scenes.Wait(69);
        // After 70 seconds in all the bus tyre stops turning.
        Assert.False(Find<TyreRotate>("Bus/Tyre4").enabled);
    }

    /// <summary>
    /// Both pads are 320 pixels square at y 320 / 5.5, about 58.18, so the left pad's centre is 128
    /// + 160 = 288 by 218.18.
    /// </summary>
    [Fact]
    public void J23_ThePadsAreLaidOutAndAStickGivesItsOffset()
    {
        Play(3);
        Key(KeyCode.B);
        Scenes.Frames(1);
        Assert.Equal(new Rect(128, 320 / 5.5f, 320, 320), Find<GUITexture>("Joysticks/LeftPad").pixelInset);
        Assert.Equal(new Rect(896, 320 / 5.5f, 320, 320), Find<GUITexture>("Joysticks/RightPad").pixelInset);
        Rect stick = Find<GUITexture>("Joysticks/LeftPad/LeftStick").pixelInset;
        Assert.Equal(38.4f, stick.x, 3);
        Assert.Equal(320, stick.width);
        Joystick left = Find<Joystick>("Joysticks/LeftPad");
        // 80 pixels right and up from the centre over the 160 pixel half-pad gives 0.5 on both
        // axes; release resets to zero.
        Touch(4, 368, 218.18f + 80, TouchPhase.Began);
        Assert.Equal(0.5f, left.position.x, 2);
        Assert.Equal(0.5f, left.position.y, 2);
        Touch(4, 368, 298, TouchPhase.Ended);
        Assert.Equal(Vector2.zero, left.position);
    }

    /// <summary>
    /// Calling LoadScene on the splash loads scene 3 on the next frame.
    /// </summary>
    [Fact]
    public void J24_TheSplashLoadsTheNextScene()
    {
        Scenes.StartLevel(1);
        Find<splash>("Splash").LoadScene();
        Scenes.Frames(1);
        Assert.Equal(3, Application.loadedLevel);
    }

    /// <summary>
    /// P freezes and restores time; F saves a numbered PNG, and in a fresh engine the first file is
    /// 8 with the Screen counter left at 9.
    /// </summary>
    [Fact]
    public void J25_PTogglesTimeAndFSavesNumberedScreenshots()
    {
        Scenes.StartLevel(3);
        Scenes.Frames(1);
        Key(KeyCode.P);
        Assert.Equal(0, Time.timeScale);
        Key(KeyCode.P);
        Assert.Equal(1, Time.timeScale);
        Key(KeyCode.F);
        Assert.True(File.Exists("Screenshot8.png"));
        // The file is deleted so a later run cannot pass on a leftover.
        File.Delete("Screenshot8.png");
        Assert.Equal(9, PlayerPrefs.GetInt("Screen"));
    }

    /// <summary>
    /// At the construction site only ClearCheck sets isCleared; the truck alone leaves it 0.
    /// </summary>
    [Fact]
    public void J26_AClearTaggedColliderAtTheSiteClearsLevelOne()
    {
        Scenes.StartLevel(1);
        GameObject site = GameObject.Find("ConstructionSite");
        Engine.Send("OnTriggerEnter", GameObject.Find("TipperDumpTruckPrefab"), site);
        Assert.Equal(0, PlayerPrefs.GetInt("isCleared"));
        Engine.Send("OnTriggerEnter", GameObject.Find("ClearCheck"), site);
        Assert.Equal(1, PlayerPrefs.GetInt("isCleared"));
    }
}
