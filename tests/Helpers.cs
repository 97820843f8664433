using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine on a 1280 by 720 screen and ends with no script exception.</summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Engine.Reset();
        Screen.width = 1280;
        Screen.height = 720;
    }

    public void Dispose() { Assert.Empty(Engine.Errors); }

    protected static void Touch(int finger, float x, float y, TouchPhase phase)
    {
        Input.touches = new[] { new Touch { fingerId = finger, position = new Vector2(x, y), phase = phase } };
        Scenes.Frames(1);
    }

    protected static void Key(KeyCode key)
    {
        Input.PressKey(key);
        Scenes.Frames(1);
    }

    protected static void Tap(float x, float y)
    {
        Touch(0, x, y, TouchPhase.Began);
        Touch(0, x, y, TouchPhase.Ended);
    }

    /// <summary>Loads a level as the menu would and taps past its goal screen.</summary>
    protected static void Play(int level)
    {
        Scenes.StartLevel(level);
        Scenes.Frames(1);
        Touch(0, 640, 360, TouchPhase.Began);
        Scenes.Frames(1);
    }

    /// <summary>Taps the CarON button.</summary>
    protected static void StartEngine() { Touch(0, 640, 70, TouchPhase.Ended); }

    /// <summary>Clicks the GUI button drawn last frame with this skin style.</summary>
    protected static void Press(int style)
    {
        Rect r = GUI.drawn.Find(d => d.kind == "button" && d.style.name == style.ToString()).position;
        Input.Click(r.center.x, Screen.height - r.center.y);
        Scenes.Frames(1);
    }

    protected static bool Shows(string text) { return GUI.drawn.Exists(d => d.text == text); }
    protected static bool HasButton(int style) { return GUI.drawn.Exists(d => d.kind == "button" && d.style.name == style.ToString()); }
    protected static GameManager Game { get { return Find<GameManager>("GameManager"); } }
    protected static CanControlScript Excavator { get { return Find<CanControlScript>("HydraulicExcavatorPrefab"); } }
    protected static CanControlScript Truck { get { return Find<CanControlScript>("TipperDumpTruckPrefab"); } }

    /// <summary>Puts the bucket into a sand pile and curls it shut with the right stick.</summary>
    protected static void Dig(GameObject bucket, string pile)
    {
        Assert.True(Engine.Send("OnTriggerEnter", bucket, GameObject.Find(pile)));
        var op = Find<ExcavatorOperationScript>("HydraulicExcavatorPrefab");
        Touch(2, 906, 218, TouchPhase.Began);
        for (int i = 0; i < 500 && !op.ScoopUp; i++) Scenes.Frames(1);
        Touch(2, 906, 218, TouchPhase.Ended);
    }

    /// <summary>Brings the load into a catch trigger and opens the bucket until it dumps.</summary>
    protected static void Dump(GameObject load, GameObject target)
    {
        Assert.True(Engine.Send("OnTriggerEnter", load, target));
        var op = Find<ExcavatorOperationScript>("HydraulicExcavatorPrefab");
        Touch(2, 1206, 218, TouchPhase.Began);
        for (int i = 0; i < 500 && !op.ScoopDown; i++) Scenes.Frames(1);
        Touch(2, 1206, 218, TouchPhase.Ended);
    }

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    protected static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
    }
}
