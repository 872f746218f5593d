// Starts the game as the example does: a fresh data folder, the example's scene builders, the start
// scene. The engine is one static world, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    public static string Start()
    {
        EngineHost.Reset();
        ForgetSingletons();
        string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        EngineHost.DataPath = data;
        if (!EngineHost.SceneNames.Contains(Scenes.First))
            Scenes.RegisterAll();
        EngineHost.LoadScene(Scenes.First);
        EngineHost.RunFrames(2);
        return data;
    }

    /// <summary>
    /// A new process starts with no singletons: drops every static field of the game that holds an
    /// instance of its own class (the save, the modules), so they are made again from the new data.
    /// </summary>
    static void ForgetSingletons()
    {
        foreach (Type type in typeof(PlayerStoreData).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (field.FieldType == type && !field.IsInitOnly && !field.IsLiteral)
                    field.SetValue(null, null);
    }

    /// <summary>The object at a path from a root ("A/B/C"), active or not.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (GameObject root in EngineHost.RootObjects.Where(r => r.name == names[0]))
        {
            Transform t = root.transform;
            for (int i = 1; i < names.Length && t != null; i++)
                t = t.Find(names[i]);
            if (t != null)
                return t.gameObject;
        }
        return null;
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
