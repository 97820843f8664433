/*
 * Checks the rules under the jobs: which level unlocks and where Next leads, the grade bands and
 * the game-complete flag, how drive torque and braking depend on speed and gear, the timer format,
 * truck damage, the arm's joint limits, level 10's two phases, and inputs that are ignored. Levels
 * are played and driven through the GameTest helpers as in JobTests.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, and the harmless mistakes that the code checks for.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// isLevelClear is set directly, unlike the request flag in J4, so the unlock comes from the
    /// clear handling on the next frame.
    /// </summary>
    static void ClearLevel(int level)
    {
        Play(level);
        Game.isLevelClear = true;
        Scenes.Frames(1);
    }

    [Fact]
    public void UnlockRuleAndNextButtonTargets()
    {
        // Scene 3: below 6 a level unlocks itself, from 6 up the next one; the stored value only rises.
        foreach (int[] c in new[] { new[] { 3, 0, 3 }, new[] { 5, 8, 8 }, new[] { 6, 2, 7 }, new[] { 10, 0, 11 } })
        {
            PlayerPrefs.SetInt("LevelsUnlocked", c[1]);
            ClearLevel(c[0]);
            Assert.Equal(c[2], PlayerPrefs.GetInt("LevelsUnlocked"));
        }
        // After level 10 no Next button is drawn.
        Assert.False(HasButton(19));

        // Scene 2 raises it to 6, and a replay keeps what was unlocked beyond.
        PlayerPrefs.SetInt("LevelsUnlocked", 2);
        ClearLevel(1);
        Assert.Equal(6, PlayerPrefs.GetInt("LevelsUnlocked"));
        PlayerPrefs.SetInt("LevelsUnlocked", 9);
        ClearLevel(1);
        Assert.Equal(9, PlayerPrefs.GetInt("LevelsUnlocked"));
        // Next after level 1 loads scene 3 and stores CurrentLevel 6.
        Press(19);
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(6, PlayerPrefs.GetInt("CurrentLevel"));

        ClearLevel(5);
        Press(19);
        // Next after level 5 loads scene 2.
        Assert.Equal(2, Application.loadedLevel);

        ClearLevel(4);
        Press(19);
        // Next after level 4 loads scene 3 with CurrentLevel 5.
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));
    }

    /// <summary>
    /// adjustMarks adds a signed change, so each step passes the difference from the last total; 95
    /// and up is A1, then 85 A, 75 B, 65 C, 50 D, and below 50 F in red.
    /// </summary>
    [Fact]
    public void GradeBandsAndGameComplete()
    {
        Play(3);
        CanControlScript c = Excavator;
        int marks = 0;
        foreach (var band in new[] { (95, "A1"), (85, "A"), (75, "B"), (65, "C"), (55, "D"), (50, "D"), (49, "F"), (0, "F") })
        {
            c.adjustMarks(band.Item1 - marks);
            marks = band.Item1;
            c.level_complete();
            Assert.Equal(band.Item2, Field<string>(c, "levelGrade"));
            Assert.Equal(marks >= 50 ? Color.green : Color.red, c.gradeStyle.normal.textColor);
        }
        Assert.Equal("", PlayerPrefs.GetString("GameComplete"));

        Play(10);
        c = Excavator;
        c.adjustMarks(49);
        c.level_complete();
        // Only on level 10 does a pass write GameComplete: 49 marks leave it empty, 50 set it to
        // TRUE.
        Assert.Equal("", PlayerPrefs.GetString("GameComplete"));
        c.adjustMarks(1);
        c.level_complete();
        Assert.Equal("TRUE", PlayerPrefs.GetString("GameComplete"));
    }

    /// <summary>
    /// The expected torques lie on 7 − 0.1 × speed in forward, reaching 0 at 70 km/h, and on −(3 +
    /// 0.1 × speed) in reverse, reaching 0 at −30; moving against the chosen gear adds full brake
    /// torque.
    /// </summary>
    [Fact]
    public void TorqueTapersToTopSpeedInBothGearsAndBrakesAgainstTheGear()
    {
        Play(3);
        StartEngine();
        CanControlScript c = Excavator;
        // Speed in km/h is 0.18 times the front-left rpm for a wheel of radius 0.5.
        System.Action<float> pedal = speed => { c.FL.rpm = speed / 0.18f; Touch(0, 1195, 115, TouchPhase.Moved); };
        pedal(20);
        Assert.Equal(5f, c.FL.motorTorque, 3);
        Assert.Equal(0, c.FL.brakeTorque);
        pedal(70);
        Assert.Equal(c.BrakeTorque, c.FR.brakeTorque);
        pedal(-10);
        Assert.Equal(8f, c.RL.motorTorque, 3);
        Assert.Equal(c.BrakeTorque, c.RL.brakeTorque);

        c.FL.rpm = 0;
        Touch(0, 1200, 315, TouchPhase.Began);
        Scenes.Wait(1);
        Assert.True(c.reverse);
        pedal(-10);
        Assert.Equal(-2f, c.RR.motorTorque, 3);
        Assert.Equal(0, c.RR.brakeTorque);
        pedal(10);
        Assert.Equal(-4f, c.RR.motorTorque, 3);
        Assert.Equal(c.BrakeTorque, c.RR.brakeTorque);
        pedal(-30);
        Assert.Equal(0, c.RR.motorTorque);
    }

    [Fact]
    public void TimerShowsMinutesSecondsAndHundredthsAndCountsDownOnceStarted()
    {
        Play(3);
        CanControlScript c = Excavator;
        // 125.37 seconds prints as 02:05:37; before the engine starts the timer does not count
        // down.
        c.GoalTimer = 125.37f;
        Scenes.Wait(1);
        Assert.Equal("02:05:37", Field<string>(c, "levelTime"));
        StartEngine();
        Scenes.Wait(1);
        // One second after start it reads about 124.37, and frame timing leaves the hundredths at
        // 36 or 37.
        Assert.Matches("^02:04:3[67]$", Field<string>(c, "levelTime"));
    }

    /// <summary>
    /// TrafficCar and RoadBarrier each cost 15 with no tint, 100 to 70; Ramp costs nothing; five
    /// wall hits of 15 would reach −5, but health stops at 0.
    /// </summary>
    [Fact]
    public void HealthStopsAtZeroAndSomeTagsCostNothingOrNoTint()
    {
        Play(1);
        CanControlScript c = Truck;
        System.Action<string> hit = name => Engine.Send("OnCollisionEnter", c.gameObject, GameObject.Find(name));
        hit("TrafficCar");
        hit("RoadBarrier");
        Assert.Equal(70, Field<float>(c, "truckHealth"));
        Assert.False(Field<bool>(c, "truckHealthLerp"));
        hit("Ramp");
        Assert.Equal(70, Field<float>(c, "truckHealth"));
        for (int i = 0; i < 5; i++) hit("Wall");
        Assert.Equal(0, Field<float>(c, "truckHealth"));
    }

    /// <summary>
    /// Holds a touch for the given time without ending it.
    /// </summary>
    static void Hold(int finger, float x, float y, float seconds)
    {
        Touch(finger, x, y, TouchPhase.Began);
        Scenes.Wait(seconds);
    }

    [Fact]
    public void ArmJointsStopAtTheirLimitsAndTheBucketStopsSetScoopUpAndDown()
    {
        Play(3);
        Key(KeyCode.B);
        Scenes.Frames(1);
        var op = Find<ExcavatorOperationScript>("HydraulicExcavatorPrefab");
        // Held long enough the bucket stops at its curl limit, near 15 degrees, sets ScoopUp and
        // stops its sound; opening it stops near 300 with ScoopDown set and ScoopUp cleared.
        Hold(2, 906, 218, 4);
        Assert.True(op.ScoopUp);
        Assert.InRange(op.BucketTransform.rotation.eulerAngles.x, 15, 16);
        Assert.False(op.ExcavatorSounds[3].isPlaying);
        Hold(2, 1206, 218, 8);
        Assert.True(op.ScoopDown && !op.ScoopUp);
        Assert.InRange(op.BucketTransform.rotation.eulerAngles.x, 299, 300);
        Touch(2, 1206, 218, TouchPhase.Ended);

        // The dipper stops near 110 and 17 degrees, and the boom near 3 and 40; each sound stops
        // at its limit.
        Hold(1, 288, 370, 8);
        Assert.InRange(op.MovableArm.rotation.eulerAngles.z, 110, 110.31f);
        Assert.False(op.ExcavatorSounds[4].isPlaying);
        Hold(1, 288, 66, 8);
        Assert.InRange(op.MovableArm.rotation.eulerAngles.z, 16.69f, 17);
        Touch(1, 288, 66, TouchPhase.Ended);
        Hold(2, 1056, 356, 2);
        Assert.InRange(op.ExcavatorArmParent.rotation.eulerAngles.z, 2.79f, 3);
        Assert.False(op.ExcavatorSounds[1].isPlaying);
        Hold(2, 1056, 80, 5);
        Assert.InRange(op.ExcavatorArmParent.rotation.eulerAngles.z, 40, 40.21f);
    }

    /// <summary>
    /// Level 10 first takes three loads to the truck bed, opening piles one at a time, then
    /// switches to the Level10b object set and clears only after three fills of the hole.
    /// </summary>
    [Fact]
    public void LevelTenSwitchesSetsAfterThreeTruckLoadsAndClearsAfterThreeHoleFills()
    {
        Play(10);
        Key(KeyCode.B);
        Scenes.Frames(1);
        GameObject bucket = GameObject.Find("Bucket"), bed = GameObject.Find("TruckBed"), hole = GameObject.Find("Hole");
        GameObject load = bucket.transform.FindChild("ExcSand").gameObject;
        // The piles open in turn: Sand2 only after the first dump, Sand3 after the second.
        Assert.False(Engine.Send("OnTriggerEnter", bucket, GameObject.Find("Sand2")));
        for (int n = 1; n <= 3; n++)
        {
            Dig(bucket, "Sand" + n);
            Dump(load, bed);
            Scenes.Wait(1.6f);
            Assert.NotNull(GameObject.Find("TruckSand" + n));
            if (n == 1) Assert.False(Engine.Send("OnTriggerEnter", bucket, GameObject.Find("Sand3")));
            Engine.Send("OnTriggerExit", bucket, bed);
        }
        Scenes.Frames(1);
        // Of Level10b0 to Level10b7 only 1 to 4 are present after the switch.
        for (int i = 0; i < 8; i++) Assert.Equal(i >= 1 && i <= 4, GameObject.Find("Level10b" + i) != null);
        Assert.False(Game.isLevelClear);
        for (int n = 1; n <= 3; n++)
        {
            Dig(bucket, "Sand1");
            Dump(load, hole);
            Scenes.Wait(1.6f);
            Engine.Send("OnTriggerExit", bucket, hole);
        }
        Assert.True(Game.isLevelClear);
    }

    /// <summary>
    /// Inputs that repeat or come while paused leave the state unchanged.
    /// </summary>
    [Fact]
    public void HarmlessMistakesChangeNothing()
    {
        Play(3);
        StartEngine();
        CanControlScript c = Excavator;
        // A second tap on CarON does not start the engine again.
        c.soundManager[3].Stop();
        StartEngine();
        Assert.False(c.soundManager[3].isPlaying);
        // A gear tap while the handle moves is ignored: the handle ends in reverse.
        Touch(0, 1200, 315, TouchPhase.Began);
        Touch(0, 1200, 315, TouchPhase.Began);
        Scenes.Wait(1);
        Assert.True(c.reverse);
        // A pedal touched while paused does nothing.
        Key(KeyCode.Escape);
        Touch(0, 1195, 115, TouchPhase.Moved);
        Assert.Equal(0, c.FL.motorTorque);
    }
}
