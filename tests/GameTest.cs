using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a clean world in Home, as play/ does, with its own prefs file and output.</summary>
public abstract class GameTest : IDisposable {
    readonly StringWriter output = new StringWriter();
    readonly string prefs = Path.GetTempFileName();

    protected GameTest() {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
        Console.SetOut(output);
        Restart();
    }

    protected string Out => output.ToString();

    protected static void Restart() {
        Engine.Reset();
        Play.Start();
    }

    protected static void Do(params string[] commands) {
        foreach (var command in commands) Play.Do(command);
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static T[] All<T>() => UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

    /// <summary>A touch command at the screen pixel of a world point.</summary>
    protected static string Touch(Vector3 p) =>
        FormattableString.Invariant($"touch {p.x * Camera.PixelsPerUnit + Camera.Width / 2} {p.y * Camera.PixelsPerUnit + Camera.Height / 2}");

    public void Dispose() => File.Delete(prefs);
}
