// The start: does the host's part that Unity plays for the game's scripts. It sets the data folder,
// registers a builder for each scene the game loads, starts the first scene, drives the frame loop
// and reads typed commands from standard input, one a line.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Main sets up the host and then passes each input line to Run, which dispatches on the first word
/// and returns false only for quit. Commands that change the scene run a few frames afterwards, so
/// its scripts react before the next line is read. Find and Child resolve slash paths from the root
/// objects for click and show, and Show prints a subtree with indentation.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        // The first argument, if given, is the data folder; otherwise ".data" under the current
        // directory is used, and CreateDirectory leaves an existing folder as it is.
        string dataPath = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), ".data");
        Directory.CreateDirectory(dataPath);
        EngineHost.DataPath = dataPath;
        EngineHost.Log = line => Console.WriteLine(line);
        Scenes.RegisterAll();
        GameServer.Start(dataPath, CsConst.INTERNET_SERVER_PORT, new Uri(ServerSetting.SceneURL).Port, CsConst.NTP_PORT);
        EngineHost.LoadScene(Scenes.First);
        // Two frames run after the load, as after scene and click, so the new scene's scripts run
        // before the first command.
        EngineHost.RunFrames(2);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with # are skipped without being
            // echoed.
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + line.Trim());
            // An exception from one command is printed and the loop goes on, so input ends only at
            // quit or end of stream.
            try
            {
                if (!Run(words))
                    break;
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
        return 0;
    }

    static bool Run(string[] words)
    {
        // The words after the command are rejoined with single spaces, so runs of spaces inside a
        // path collapse to one.
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "quit":
                return false;
            case "scene":
                EngineHost.LoadScene(rest);
                EngineHost.RunFrames(2);
                break;
            case "frames":
                EngineHost.RunFrames(int.Parse(rest));
                break;
            case "click":
                GameObject target = Find(rest);
                if (target == null)
                    Console.WriteLine("no object " + rest);
                else
                {
                    UICamera.Click(target);
                    EngineHost.RunFrames(2);
                }
                break;
            case "touch":
                // "touch 100 200 30" holds a finger at (100, 200) for 30 frames and then lifts it;
                // with only X and Y it is a single tap. Either way one more frame follows.
                if (words.Length > 3)
                {
                    // A finger held at X Y for N frames, as on the move and fire sticks.
                    int finger = Input.HostTouchDown(float.Parse(words[1]), float.Parse(words[2]));
                    EngineHost.RunFrames(int.Parse(words[3]));
                    Input.HostTouchUp(finger);
                }
                else
                    EngineHost.Touch(float.Parse(words[1]), float.Parse(words[2]));
                EngineHost.RunFrames(1);
                break;
            case "key":
                EngineHost.Key(rest);
                EngineHost.RunFrames(1);
                break;
            case "show":
                // With no path, every root object's tree is printed.
                if (rest.Length == 0)
                    foreach (GameObject root in EngineHost.RootObjects)
                        Show(root.transform, 0);
                else if (Find(rest) != null)
                    Show(Find(rest).transform, 0);
                else
                    Console.WriteLine("no object " + rest);
                break;
            default:
                Console.WriteLine("commands: scene NAME, click PATH, touch X Y, key NAME, frames N, show [PATH], quit");
                break;
        }
        return true;
    }

    /// <summary>Finds an object by its path from a root ("A/B/C"), active or not.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (GameObject root in EngineHost.RootObjects)
        {
            // Several roots may share a name, so each is tried in turn and the first whose whole
            // path resolves wins.
            if (root.name != names[0])
                continue;
            Transform t = root.transform;
            for (int i = 1; i < names.Length && t != null; i++)
                t = Child(t, names[i]);
            if (t != null)
                return t.gameObject;
        }
        return null;
    }

    /// <summary>The child of that name; "Name#N" is the N-th child of that name (from 1), for lists of clones.</summary>
    static Transform Child(Transform t, string name)
    {
        int mark = name.LastIndexOf('#');
        int n;
        // A name without '#', or with no number after it, falls back to Transform.Find with the
        // whole name.
        if (mark < 0 || !int.TryParse(name.Substring(mark + 1), out n))
            return t.Find(name);
        // n counts down per match: "Cell#2" returns the second child named Cell, while "#0" or a
        // negative number never reaches zero and yields null.
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).name == name.Substring(0, mark) && --n == 0)
                return t.GetChild(i);
        return null;
    }

    static void Show(Transform t, int depth)
    {
        StringBuilder line = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
        if (!t.gameObject.activeInHierarchy)
            line.Append(" (inactive)");
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(label.text))
            line.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), depth + 1);
    }
}
