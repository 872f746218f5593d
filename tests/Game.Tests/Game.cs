// Starts the game as the example does: a fresh data folder, the example's scene builders, the start
// scene. The engine is one static world, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    public static string Start()
    {
        EngineHost.Reset();
        string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        EngineHost.DataPath = data;
        if (!EngineHost.SceneNames.Contains(Scenes.First))
            Scenes.RegisterAll();
        EngineHost.LoadScene(Scenes.First);
        EngineHost.RunFrames(2);
        return data;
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
