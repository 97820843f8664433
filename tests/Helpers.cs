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

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    protected static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
    }
}
