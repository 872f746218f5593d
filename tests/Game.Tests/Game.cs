// Starts the game as the example does: a fresh data folder, the example's scene builders, the start
// scene. The engine is one static world, so the tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    /// <summary>Starts the game as a new process would; with data, on that data folder (a restart).</summary>
    public static string Start(string data = null)
    {
        EngineHost.Reset();
        ForgetSingletons();
        data = data ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        EngineHost.DataPath = data;
        if (!EngineHost.SceneNames.Contains(Scenes.First))
            Scenes.RegisterAll();
        EngineHost.LoadScene(Scenes.First);
        EngineHost.RunFrames(2);
        return data;
    }

    /// <summary>Starts the game (on data when given) and loads a scene.</summary>
    public static string Open(string scene, string data = null)
    {
        data = Start(data);
        EngineHost.LoadScene(scene);
        EngineHost.RunFrames(3);
        return data;
    }

    static List<(FieldInfo field, object value)> _firstStatics;

    /// <summary>
    /// A new process starts with the game's statics as they were first made: the first start keeps
    /// every static field's value (singletons still null, flags at their defaults); each start puts
    /// them back, with empty collections made anew so one test's entries don't reach the next.
    /// </summary>
    static void ForgetSingletons()
    {
        if (_firstStatics == null)
            _firstStatics = typeof(PlayerStoreData).Assembly.GetTypes()
                .Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsInitOnly && !f.IsLiteral)
                .Select(f => (f, f.GetValue(null))).ToList();
        foreach ((FieldInfo field, object value) in _firstStatics)
        {
            bool emptyCollection = value is System.Collections.ICollection c && c.Count == 0
                || value is VelteLix.HashMap m && m.size == 0;
            field.SetValue(null, emptyCollection ? Activator.CreateInstance(value.GetType()) : value);
        }
    }

    /// <summary>The object at a path from a root ("A/B/C"), active or not, as the example's commands find it.</summary>
    public static GameObject Find(string path)
    {
        return Program.Find(path);
    }

    /// <summary>The text of the label at a path.</summary>
    public static string Label(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    public static void Click(string path)
    {
        Assert.True(UICamera.Click(Find(path)), "click on " + path);
        EngineHost.RunFrames(2);
    }

    /// <summary>Every label's text in the live scene, for checking what a window shows.</summary>
    public static string Texts()
    {
        return string.Join("\n", UnityEngine.Object.FindObjectsOfType<UILabel>().Select(l => l.text));
    }
}
