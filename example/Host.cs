// The host's part, which Unity's player does in a build: it loads scene 0, runs frames of 1/60 s, and turns
// the user's typed commands, one a line, into the pointer and keys. The scenes are built in Scenes.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Set by the Application.quitting handler below; Main checks it before reading each line, so a
    /// quit stops input after the current command.
    /// </summary>
    public static bool Quit;

    static Host()
    {
        Application.quitting += () => Quit = true;
    }

    public static void Main(string[] args)
    {
        // An integer first argument seeds UnityEngine.Random so a run can be repeated; any other
        // argument makes int.Parse throw.
        if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
        Scenes.Register();
        SceneManager.LoadScene(0);
        // LoadScene only queues index 0; this frame builds and wakes the scene at its end, so the
        // first command already finds its objects.
        Frame();
        for (string line; !Quit && (line = Console.ReadLine()) != null;) Run(line);
    }

    public static void Frame() => Engine.Frame(1 / 60f);

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string target = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "click":
                // Each press runs its own frame so the EventSystem sees the down edge and then the
                // up edge, where the click fires; the extra frame lets the click's effects run.
                if (Point(target)) { Press(true); Press(false); Frame(); }
                break;
            case "point":
                Point(target);
                break;
            case "drag":
                // The target is every word between the command and the last two, so drag Main menu
                // 0 300 points at Main menu and then moves 30 up per step.
                if (words.Length < 4 || !float.TryParse(words[^2], out float dx) || !float.TryParse(words[^1], out float dy)) Console.WriteLine("usage: drag TARGET DX DY");
                else if (Point(string.Join(" ", words[1..^2])))
                {
                    Press(true);
                    // Ten steps of a tenth move the pointer on every frame, so the EventSystem
                    // sends one begin drag and ten drag events before the release ends it.
                    for (int step = 0; step < 10; step++) { Engine.pointer += new Vector2(dx, dy) / 10; Frame(); }
                    Press(false);
                    Frame();
                }
                break;
            case "key":
                if (!Enum.TryParse(target, out KeyCode key)) { Console.WriteLine("unknown key: " + target); break; }
                // Engine.Frame clears the key as the frame ends, so GetKeyDown sees it on this
                // frame only.
                Engine.key = key;
                Frame();
                break;
            case "wait":
                if (!float.TryParse(target, out float seconds)) Console.WriteLine("usage: wait SECONDS");
                // Example: wait 0.5 runs 30 frames and wait 0.51 runs 31; after a failed parse
                // seconds is 0 and no frame runs.
                for (int frame = 0; frame < seconds * 60; frame++) Frame();
                break;
            case "show":
                Console.WriteLine(SceneManager.GetActiveScene().name);
                foreach ((GameObject g, int depth) in Objects())
                {
                    string shown = g.GetComponent<TMP_Text>()?.text ?? g.GetComponent<Image>()?.sprite?.name;
                    Console.WriteLine(new string(' ', depth * 2) + g.name + (shown == null ? "" : ": " + shown));
                }
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    // Moves the pointer to the centre of the first active object whose name or text is the target.
    static bool Point(string target)
    {
        GameObject found = Objects().Select(o => o.g).FirstOrDefault(g => g.name == target || g.GetComponent<TMP_Text>()?.text == target);
        if (found == null) Console.WriteLine("no such target: " + target);
        else { Engine.pointer = found.transform.position; Frame(); }
        return found != null;
    }

    static void Press(bool down)
    {
        // The next frame compares pressed with the last frame's value, and that difference is how
        // the EventSystem and Input find a press or a release.
        Engine.pressed = down;
        Frame();
    }

    static IEnumerable<(GameObject g, int depth)> Objects() => SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(g => Walk(g.transform, 1));

    static IEnumerable<(GameObject g, int depth)> Walk(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return Enumerable.Empty<(GameObject, int)>();
        return new[] { (t.gameObject, depth) }.Concat(t.Cast<Transform>().SelectMany(c => Walk(c, depth + 1)));
    }
}
