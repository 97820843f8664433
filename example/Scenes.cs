/*
 * Builds in code the scene contents that the scripts expect, and drives loading and frames. Load
 * hands Engine.LoadScene a Build call whose flag picks the Level_1 layout or the Levels layout.
 * Build makes the two button-set prefabs, the GUI skin, the sound groups, the joysticks, both
 * vehicles with their links to each other, the GameManager, the excavator arm, the sand catches,
 * and then the props for the chosen scene. Make, Solid and Hidden create an object with a parent,
 * tag and local position, then add a collider or deactivate it. Frames steps the engine at Step
 * and performs any scene load the game requested, between frames.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes and prefabs that the editor would hold, with the names, tags, components and
/// inspector values that the scripts read, and plays the engine's part in loading them.
/// Scene 2 runs level 1; scene 3 runs levels 2 to 10 by the CurrentLevel pref.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Step equals the stub's Time.fixedDeltaTime default, and Wait uses it to turn seconds into
    /// frames.
    /// </summary>
    public const float Step = 0.02f;

    /// <summary>Loads scene 2 or 3; false for a scene that the code does not hold.</summary>
    public static bool Load(int scene)
    {
        // LoadScene removes the old objects before calling Build; true selects the Levels layout.
        if (scene == 2) Engine.LoadScene(2, "Level_1", () => Build(false));
        else if (scene == 3) Engine.LoadScene(3, "Levels", () => Build(true));
        else return false;
        return true;
    }

    /// <summary>Starts a level as the menu would: CurrentLevel set, then its scene loaded.</summary>
    public static void StartLevel(int level)
    {
        // The pref is written before the load, so it is already set when the new scene's
        // behaviours wake.
        PlayerPrefs.SetInt("CurrentLevel", level);
        // Level 1 maps to scene 2, and every other level maps to scene 3.
        Load(level == 1 ? 2 : 3);
    }

    /// <summary>Runs frames at the fixed step, loading a scene that the game asks for after the frame.</summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(Step);
            // A successful load clears RequestedLevel inside LoadScene; a scene that is not held
            // is cleared here, so it is not retried on every frame.
            if (Engine.RequestedLevel.HasValue && !Load(Engine.RequestedLevel.Value))
            {
                Engine.Log.Add("scene " + Engine.RequestedLevel + " is not in the code: the request is only recorded");
                Engine.RequestedLevel = null;
            }
        }
    }

    /// <summary>
    /// Rounds to whole frames; for example, 1 second gives 50 frames, and less than half a step
    /// gives none.
    /// </summary>
    public static void Wait(float seconds) { Frames((int)Math.Round(seconds / Step)); }

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        // The position is set after parenting, so x, y and z are relative to the parent.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Solid(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        GameObject go = Make(name, parent, tag, x, y, z);
        // The collider lets Engine.Send accept the object for trigger and collision events.
        go.AddComponent<BoxCollider>();
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        // Wake and Frame skip inactive objects, so scripts on a hidden object neither wake nor
        // update until it is shown.
        go.SetActive(false);
        return go;
    }

    static GUITexture Button(GameObject set, string name, float x, float y, float w, float h)
    {
        var t = Make(name, set).AddComponent<GUITexture>();
        // The inset is in screen pixels with y measured from the bottom, the same as Input.Click
        // and touch positions.
        t.pixelInset = new Rect(x, y, w, h);
        return t;
    }

    /// <summary>The ButtonsTruck or ButtonsExc prefab, laid out for a 1280 by 720 screen, y from the bottom.
    /// Truck and Tipper sit apart, so that the tap which hands over control is not read again by the
    /// vehicle that takes it in the same frame.</summary>
    static void ButtonSet(string name, bool excavator)
    {
        var set = new GameObject(name);
        Button(set, "Acc", 1140, 30, 110, 170);
        // Each Touched variant shares its button's rectangle and starts hidden.
        Hidden(Button(set, "AccTouched", 1140, 30, 110, 170).gameObject);
        Button(set, "Brake", 1000, 30, 110, 120);
        Hidden(Button(set, "BrakeTouched", 1000, 30, 110, 120).gameObject);
        Button(set, "Gear", 1160, 250, 80, 130);
        Button(set, "Pause", 1180, 620, 80, 80);
        Button(set, "Camera", 1080, 620, 80, 80);
        Button(set, "CarON", 560, 30, 160, 80);
        Button(set, "Horn", 760, 30, 100, 80);
        Button(set, "SeatBeltON", 20, 620, 80, 80);
        // SeatBeltON and SeatBeltOFF occupy the same rectangle.
        Button(set, "SeatBeltOFF", 20, 620, 80, 80);
        Button(set, "Truck", 140, 620, 140, 80);
        Button(set, "Lock", 460, 620, 140, 80);
        Button(set, "Tipper", 300, 620, 140, 80);
        // Only the excavator set has Lockoff; it shares Lock's rectangle and starts disabled.
        if (excavator) Button(set, "Lockoff", 460, 620, 140, 80).enabled = false;
        // Resources.Add takes the set's objects out of the scene, so its GUITextures are not drawn
        // unless a script loads the prefab and places it.
        Resources.Add(name, set);
    }

    static GUISkin Skin()
    {
        var skin = new GUISkin { customStyles = new GUIStyle[32] };
        // Each style is named by its index, so Report lists a drawn button by that index.
        for (int i = 0; i < 32; i++) skin.customStyles[i] = new GUIStyle { name = i.ToString() };
        return skin;
    }

    static AudioSource[] Sounds(GameObject manager, string group, params string[] names)
    {
        GameObject g = Make(group, manager);
        // Each name becomes a child holding an AudioSource, returned in argument order; for
        // example, vehicleSounds[0] is EngineSound.
        return Array.ConvertAll(names, n => Make(n, g).AddComponent<AudioSource>());
    }

    /// <summary>A vehicle prefab: body, wheels, brake halos, cameras, sounds and the driving script.</summary>
    static CanControlScript Vehicle(string name, string tag, float x, bool inControl, GUISkin skin, Text marks)
    {
        GameObject v = Solid(name, null, tag, x, 0, 0);
        v.AddComponent<Rigidbody>();
        v.AddComponent<AudioSource>();
        Make("CarAudio", v).AddComponent<AudioSource>();
        WheelCollider[] wheels = Array.ConvertAll(new[] { "FL", "FR", "RL", "RR" },
            n => Make(n, v, "Untagged", n[1] == 'L' ? -1 : 1, 0, n[0] == 'F' ? 2 : -2).AddComponent<WheelCollider>());
        GameObject halo1 = Make("BrakeLightL", v, "Untagged", -1, 1, -3), halo2 = Make("BrakeLightR", v, "Untagged", 1, 1, -3);
        halo1.AddComponent<Halo>();
        halo2.AddComponent<Halo>();
        GameObject cams = Make("CameraPositions", v);
        var change = cams.AddComponent<CameraChangeScript>();
        change.cameraArray = Array.ConvertAll(new[] { "Camera0", "Camera1", "Camera2" }, n => Make(n, cams).AddComponent<Camera>());
        // Cameras are active only on the vehicle that starts in control.
        cams.SetActive(inControl);

        var c = v.AddComponent<CanControlScript>();
        c.skin = skin;
        c.FL = wheels[0]; c.FR = wheels[1]; c.RL = wheels[2]; c.RR = wheels[3];
        c.FL_Transform = wheels[0].transform;
        c.FR_Transform = wheels[1].transform;
        c.RearWheel_Transforms = new[] { wheels[2].transform, wheels[3].transform };
        c.halo1 = halo1;
        c.halo2 = halo2;
        c.TopSpeed = 60;
        c.ReverseTopSpeed = -20;
        c.GoalTimer = 300;
        c.marksDisplay = marks;
        c.steeringWheelTexture = new Texture2D { name = "SteeringWheel" };
        // The vehicle not in control keeps its driving script disabled until VehicleSwitch hands
        // control over.
        c.enabled = inControl;
        v.AddComponent<VehicleSwitch>();
        return c;
    }

    /// <summary>The excavator's arm: body swing, boom, dipper arm and bucket with its load.</summary>
    static ExcavatorOperationScript Arm(GameObject excavator, GameManager gm, Joystick left, Joystick right)
    {
        // The chain runs body, then boom, then dipper, then bucket, then load, so moving an outer
        // part carries the inner ones with it.
        GameObject body = Make("Body", excavator, "Untagged", 0, 1, 0);
        GameObject boom = Make("Boom", body, "Untagged", 0, 1, 1);
        boom.transform.localEulerAngles = new Vector3(0, 0, 10);
        GameObject pivot = Make("DipperRotationPoint", boom, "Untagged", 0, 3, 0);
        pivot.transform.localEulerAngles = new Vector3(0, 90, 0);
        GameObject dipper = Make("Dipper", boom, "Untagged", 0, 3, 0);
        dipper.transform.localEulerAngles = new Vector3(0, 0, 10);
        GameObject bucket = Solid("Bucket", dipper, "Untagged", 0, -2, 0);
        // The load starts hidden under the bucket, tagged ExcSand, for BucketPickerScript to show.
        GameObject load = Hidden(Solid("ExcSand", bucket, "ExcSand"));

        var op = excavator.AddComponent<ExcavatorOperationScript>();
        // The arm script starts disabled.
        op.enabled = false;
        op.leftJoystick = left;
        op.rightJoystick = right;
        op.gameController = gm;
        op.ExcavatorBodyParent = body.transform;
        op.RotationPoint = Make("RotationPoint", body).transform;
        op.ExcavatorArmParent = boom.transform;
        // This point sits at the boom's position but under the body, not the boom, so moving the
        // boom does not move it.
        op.ExcavatorArmRotationPoint = Make("BoomRotationPoint", body, "Untagged", 0, 1, 1).transform;
        op.MovableArm = dipper.transform;
        op.MovableArmRotationPoint = pivot.transform;
        op.BucketTransform = bucket.transform;
        op.BucketRotationPoint = Make("BucketRotationPoint", dipper, "Untagged", 0, -2, 0).transform;

        var picker = bucket.AddComponent<BucketPickerScript>();
        picker.scoopScript = op;
        picker.bucketSand = load;
        return op;
    }

    static Joystick Pad(GameObject joysticks, string side)
    {
        // The pad is tagged with its side, Left or Right.
        GameObject pad = Make(side + "Pad", joysticks, side);
        pad.AddComponent<GUITexture>();
        var norm = pad.AddComponent<normalizer>();
        GameObject stick = Make(side + "Stick", pad);
        stick.AddComponent<GUITexture>();
        stick.AddComponent<sticknorm>().pad = norm;
        // The Joystick sits on the pad and reads the pad's GUITexture in Start.
        return pad.AddComponent<Joystick>();
    }

    /// <summary>A DipperTruckSnowCatch trigger with its three piles and the falling-sand effect.</summary>
    static DipperTruckSnowCatch Catch(string name, GameObject parent, string tag, string pile, float z)
    {
        GameObject g = Solid(name, parent, tag, 0, 0, z);
        var c = g.AddComponent<DipperTruckSnowCatch>();
        GameObject[] piles = Array.ConvertAll(new[] { 1, 2, 3 }, i => Hidden(Make(pile + i, g)));
        // The Hole tag fills the sandfill fields; any other tag fills the truckSand fields, and
        // the other set stays unassigned.
        if (tag == "Hole") { c.sandfill1 = piles[0]; c.sandfill2 = piles[1]; c.sandfill3 = piles[2]; }
        else { c.truckSand1 = piles[0]; c.truckSand2 = piles[1]; c.truckSand3 = piles[2]; }
        c.snowSlip = Hidden(Make(name + "Slip", g));
        return c;
    }

    static GameObject[] Set(string name, int count)
    {
        var set = new GameObject[count];
        // Names take a suffix counted from 0; for example, Level10b with 8 gives Level10b0 to
        // Level10b7.
        for (int i = 0; i < count; i++) set[i] = Make(name + i);
        return set;
    }

    static void Build(bool levels)
    {
        ButtonSet("ButtonsTruck", false);
        ButtonSet("ButtonsExc", true);
        GUISkin skin = Skin();

        GameObject sound = Make("SoundManager");
        AudioSource[] vehicleSounds = Sounds(sound, "VehicleSounds", "EngineSound", "BrakeSound", "HornSound", "StartSound");
        // Every excavator sound source starts disabled.
        foreach (AudioSource s in Sounds(sound, "ExcavatorSounds", "IdleSound", "BoomSound", "SwingSound", "BucketSound", "DipperSound")) s.enabled = false;
        GameObject canvas = Make("Canvas");
        GameObject marks = Make("Marks", canvas);
        marks.AddComponent<RectTransform>().rect = new Rect(0, 0, 100, 30);
        Text marksText = marks.AddComponent<Text>();
        GameObject joysticks = Make("Joysticks");
        Joystick left = Pad(joysticks, "Left"), right = Pad(joysticks, "Right");

        // The vehicles come first, so that their button sets exist when the GameManager starts.
        CanControlScript truck = Vehicle("TipperDumpTruckPrefab", "Truck", 10, !levels, skin, marksText);
        // The truck starts in control in Level_1 and the excavator in Levels.
        CanControlScript excavator = Vehicle("HydraulicExcavatorPrefab", "Excavator", 0, levels, skin, marksText);
        excavator.gameObject.AddComponent<ExcavatorScriptControl>().Joysticks = joysticks;
        // Both switches get the same pair, so either vehicle's switch can hand over in both
        // directions.
        foreach (var sw in new[] { truck.GetComponent<VehicleSwitch>(), excavator.GetComponent<VehicleSwitch>() })
        {
            sw.Truck = truck.gameObject;
            sw.Excavator = excavator.gameObject;
        }
        // ClearCheck is a solid child of the truck, tagged Clear.
        Solid("ClearCheck", truck.gameObject, "Clear");

        var gm = Make("GameManager").AddComponent<GameManager>();
        gm.skin = skin;
        gm.buttonsTexture = new Texture2D { name = "Panel" };
        gm.rateUsDialogue = new Texture2D { name = "RateUs" };
        // Both vehicles share one GameManager and one set of vehicle sound sources.
        truck.gameController = excavator.gameController = gm;
        truck.soundManager = excavator.soundManager = vehicleSounds;
        ExcavatorOperationScript op = Arm(excavator.gameObject, gm, left, right);
        // The picker was added to the bucket inside Arm, so this search finds it below the
        // excavator.
        BucketPickerScript picker = op.GetComponentInChildren<BucketPickerScript>();
        // The truck bed rides on the truck at z -2, and the hole stands alone at z 20; both are
        // wired to the same manager, arm and picker.
        foreach (DipperTruckSnowCatch c in new[] { Catch("TruckBed", truck.gameObject, "Truck", "TruckSand", -2), Catch("Hole", null, "Hole", "HoleSand", 20) })
        {
            c.gamemanager = gm;
            c.scoopScript = op;
            c.bucketcheck = picker;
        }
        // Three Sand piles stand at x -10, at z 10, 20 and 30.
        for (int i = 1; i <= 3; i++) Solid("Sand" + i, null, "Sand", -10, 0, 10 * i);
        Solid("Sidewalk2_TurnA", null, "Untagged", 0, 0, -30);
        Solid("Terrain", null, "Untagged", 0, -1, 0);
        Solid("Wall", null, "Untagged", 30, 0, 0);
        Solid("TrafficCar", null, "trafficCar", 0, 0, 60);
        Solid("RoadBarrier", null, "RoadBarrier", 5, 0, 60);
        Solid("Ramp", null, "IgnoreCollision", -5, 0, 60);

        // The Levels layout returns early, so the props after this block exist only in Level_1.
        if (levels)
        {
            // Each of levels 2 to 10 gets a set of one object.
            gm.Level2Objects = Set("Level2Objects", 1);
            gm.Level3Objects = Set("Level3Objects", 1);
            gm.Level4Objects = Set("Level4Objects", 1);
            gm.Level5Objects = Set("Level5Objects", 1);
            gm.Level6Objects = Set("Level6Objects", 1);
            gm.Level7Objects = Set("Level7Objects", 1);
            gm.Level8Objects = Set("Level8Objects", 1);
            gm.Level9Objects = Set("Level9Objects", 1);
            gm.Level10Objects = Set("Level10Objects", 1);
            gm.Level10bObjects = Set("Level10b", 8);
            // Indices 1 to 4 start hidden, while 0 and 5 to 7 start active.
            for (int i = 1; i <= 4; i++) Hidden(gm.Level10bObjects[i]);
            Make("FrameRate").AddComponent<SetFPS>();
            Make("FrameCounter").AddComponent<ViewFPS>();
            Make("Screenshots").AddComponent<takeScreenshot>();
            Solid("Instruction", null, "Untagged", 0, 0, 40).AddComponent<instruction>().gamemanager = gm;
            return;
        }

        Solid("ConstructionSite", null, "Untagged", 0, 0, 200).AddComponent<level1clear>();
        Solid("TrafficLight", null, "TrafficLight", 0, 0, 50).AddComponent<TrafficLights>();

        var arrow = Make("Arrow", null, "Untagged", 0, 5, 0).AddComponent<ArrowDirection>();
        // The two destinations lie 100 units to either side on x.
        arrow.target1 = Make("Destination1", null, "Untagged", 100, 0, 0).transform;
        arrow.target2 = Make("Destination2", null, "Untagged", -100, 0, 0).transform;
        arrow.rotationSpeed = 2;
        var lift = Make("Lift", null, "Untagged", 40, 0, 0);
        lift.AddComponent<Rigidbody>();
        lift.AddComponent<Touchscript>().steerwheelTex = new Texture2D { name = "SteerWheel" };
        GameObject bus = Make("Bus", null, "Untagged", -20, 0, 0);
        // The four tyres are children of the bus and are wired to busTranslate in order.
        var tyres = Array.ConvertAll(new[] { 1, 2, 3, 4 }, i => Make("Tyre" + i, bus).AddComponent<TyreRotate>());
        var drive = bus.AddComponent<busTranslate>();
        drive.Tyre1 = tyres[0]; drive.Tyre2 = tyres[1]; drive.Tyre3 = tyres[2]; drive.Tyre4 = tyres[3];
        var sign = Make("Sign", null, "Untagged", 0, 3, 30);
        sign.AddComponent<Renderer>();
        var colour = sign.AddComponent<changecolor>();
        colour.colorStart = Color.red;
        colour.colorEnd = Color.green;
        Make("ArrowMarker", null, "Untagged", 0, 304, 0).AddComponent<arrowScript>();
        GameObject road = Make("Road");
        road.AddComponent<Renderer>();
        road.AddComponent<scrollUv>();
        // The follower starts 10 units short of the Target-tagged waypoint.
        Make("WaypointTarget", null, "Target", 0, 0, 100);
        Make("Follower", null, "Untagged", 0, 0, 90).AddComponent<waypoints>();
        Make("Background").AddComponent<bg>();
        Make("Splash").AddComponent<splash>();
    }
}
