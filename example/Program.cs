/*
 * Runs a text-driven session against the stub engine. Main checks the level argument, resets the
 * engine, fixes the screen size, starts the level and runs one frame, then prints a first report.
 * Each input line that is not blank and not a # comment is echoed, split into words and passed to
 * Command, which either sets input for one frame or changes state directly. Report then prints the
 * log lines gathered since the last report, and prints the screen listing only when it differs
 * from the one printed before.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads the scene for the level given, on a 1280 by 720 screen, then reads commands
/// from standard input, one a line, and after each prints what changed.
/// </summary>
public static class Program
{
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    /// <summary>
    /// The screen listing printed last; Report compares each new listing against it and replaces it
    /// only when they differ.
    /// </summary>
    static List<string> shown = new List<string>();

    public static int Main(string[] args)
    {
        // Anything other than one integer from 1 to 10 prints the usage and exits with code 2.
        if (args.Length != 1 || !int.TryParse(args[0], out int level) || level < 1 || level > 10)
        {
            Console.WriteLine("usage: dotnet run --project example -- LEVEL   (1 to 10)");
            return 2;
        }
        // Reset clears prefs, so it must come before StartLevel, which writes CurrentLevel.
        Engine.Reset();
        Screen.width = 1280;
        Screen.height = 720;
        Scenes.StartLevel(level);
        // One frame runs Start and the first updates of the new scene before the first report.
        Scenes.Frames(1);
        Report();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A null separator array splits on any whitespace, and RemoveEmptyEntries drops the
            // empty words that runs of spaces would leave.
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            string error = Command(w);
            if (error != null) Console.WriteLine(error);
            Report();
        }
        return 0;
    }

    /// <summary>
    /// Invariant culture makes "1.5" parse the same under any locale; a bad number throws
    /// FormatException, which Command turns into a message.
    /// </summary>
    static float F(string s) { return float.Parse(s, Invariant); }

    /// <summary>Runs one command; the text of a mistake, or null.</summary>
    static string Command(string[] w)
    {
        try
        {
            // The key combines the command name with its word count, so "click 3" means click plus
            // two numbers; a wrong number of arguments falls to default.
            switch (w[0] + " " + w.Length)
            {
                case "touch 5":
                    if (!Enum.TryParse(w[4], out TouchPhase phase)) return "unknown touch phase: " + w[4];
                    // This replaces all touches with one touch; Input.EndFrame empties the array
                    // after the next frame, so the touch lasts one frame.
                    Input.touches = new[] { new Touch { fingerId = int.Parse(w[1]), position = new Vector2(F(w[2]), F(w[3])), phase = phase } };
                    break;
                case "click 3":
                    Input.Click(F(w[1]), F(w[2]));
                    break;
                case "key 2":
                    if (!Enum.TryParse(w[1], out KeyCode key)) return "unknown key: " + w[1];
                    Input.PressKey(key);
                    break;
                case "rpm 3":
                    GameObject wheel = GameObject.Find(w[1]);
                    if (wheel == null || wheel.GetComponent<WheelCollider>() == null) return "unknown wheel: " + w[1];
                    wheel.GetComponent<WheelCollider>().rpm = F(w[2]);
                    // The rpm stays set on the wheel, and no frame is run.
                    return null;
                case "event 4":
                    GameObject a = GameObject.Find(w[2]), b = GameObject.Find(w[3]);
                    if (a == null || b == null) return "unknown object: " + (a == null ? w[2] : w[3]);
                    // Send returns false when either object is inactive or lacks an enabled
                    // collider.
                    if (!Engine.Send(w[1], a, b)) return "no event: both need an enabled collider";
                    break;
                case "pref 3":
                    // A value that parses as an integer is stored with SetInt, and anything else
                    // with SetString; for example, "pref CurrentLevel 3" stores the int 3.
                    if (int.TryParse(w[2], out int n)) PlayerPrefs.SetInt(w[1], n);
                    else PlayerPrefs.SetString(w[1], w[2]);
                    return null;
                case "wait 2":
                    // Wait runs its own frames, so it returns without the extra frame below.
                    Scenes.Wait(F(w[1]));
                    return null;
                default:
                    return "unknown command: " + string.Join(" ", w);
            }
        }
        catch (FormatException)
        {
            return "not a number in: " + string.Join(" ", w);
        }
        // Touch, click, key and event commands get one frame here, so the scripts read the input
        // before EndFrame clears it.
        Scenes.Frames(1);
        return null;
    }

    /// <summary>Prints the new log lines, then the GUITextures on the screen and what the GUI drew in the last frame, if they changed.</summary>
    static void Report()
    {
        foreach (string l in Engine.Log) Console.WriteLine("  " + l);
        // Clearing after printing means each report shows only the lines logged since the previous
        // one.
        Engine.Log.Clear();
        var now = new List<string>();
        foreach (GUITexture t in GUI.textures)
        {
            Rect r = t.pixelInset;
            now.Add(string.Format(Invariant, "guitexture {0} at {1:0},{2:0} {3:0}x{4:0}", t.gameObject.name, r.x, r.y, r.width, r.height));
        }
        foreach (GUIDrawn d in GUI.drawn)
        {
            Rect r = d.position;
            // The size is added only for entries with a positive width.
            string where = string.Format(Invariant, " at {0:0},{1:0}", r.x, r.y) + (r.width > 0 ? string.Format(Invariant, " {0:0}x{1:0}", r.width, r.height) : "");
            if (d.kind == "button") now.Add("button " + d.style.name + where);
            else if (d.kind == "texture") now.Add("texture " + d.text + where);
            else now.Add(d.kind + " \"" + d.text + "\"" + where);
        }
        // When the listing matches the one shown last, the screen part is not printed again.
        if (string.Join("\n", now) == string.Join("\n", shown)) return;
        shown = now;
        Console.WriteLine("  screen:" + (now.Count == 0 ? " nothing drawn" : ""));
        foreach (string l in now) Console.WriteLine("    " + l);
    }
}
