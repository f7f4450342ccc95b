/*
 * Turns one typed command into input and frames for the loaded scene. The mouse, axis and fire
 * commands set Input state and run one frame. Click calls a public parameterless method of a
 * MainScript or GameMaster, and wait runs frames for the given seconds. Click and wait then print
 * the scene through Show, so the report reflects the frames just run. Blank lines, lines starting
 * with # and a click that quits run no frame.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays one typed command on the loaded scene, then runs at least one frame.
/// </summary>
public static class Host
{
    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        // A missing argument reads as an empty string, which float.Parse rejects with a
        // FormatException, so a bare "axis Horizontal" prints a bad command line.
        string Word(int i) => i < words.Length ? words[i] : "";
        try
        {
            switch (words[0])
            {
                case "click":
                    Click(Word(1), output);
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(Word(1)), Number(Word(2)), 0f);
                    Engine.Frame();
                    break;
                case "axis":
                    Input.SetAxis(Word(1), Number(Word(2)));
                    Engine.Frame();
                    break;
                case "fire":
                    Input.SetButton("Fire1", Word(1) == "down");
                    Engine.Frame();
                    break;
                case "wait":
                    // Runs the seconds divided by the 0.02 s frame length, rounded, but never
                    // fewer than one: "wait 1" runs 50 frames, while "wait 0" or a negative number
                    // runs 1.
                    for (int frame = 0; frame < Math.Max(1, (int)Math.Round(Number(Word(1)) / Engine.frameLength)); frame++)
                    {
                        Engine.Frame();
                    }
                    Show(line, output);
                    break;
                default:
                    output.WriteLine("unknown command: " + line);
                    Engine.Frame();
                    break;
            }
        }
        catch (FormatException)
        {
            // Only parse errors are caught here; any other exception from a clicked method leaves
            // Run.
            output.WriteLine("bad command: " + line);
            Engine.Frame();
        }
    }

    // As the scene's buttons do: a public method of its MainScript or GameMaster.
    static void Click(string name, TextWriter output)
    {
        // Only scripts on active objects are searched, and DeclaredOnly means a method inherited
        // from a base class is not a button.
        MonoBehaviour target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
            .FirstOrDefault(m => (m is MainScript || m is GameMaster) && Button(m, name) != null);
        if (target == null)
        {
            output.WriteLine("no such button: " + name);
            Engine.Frame();
            return;
        }
        Button(target, name).Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        // Once a clicked Quit has set Engine.quit, no frame or report follows, and Program's read
        // loop stops.
        if (!Engine.quit)
        {
            Engine.Frame();
            Show("click " + name, output);
        }
    }

    static MethodInfo Button(MonoBehaviour script, string name)
        => script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, Type.EmptyTypes);

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    // What a player would see: every visible text, then where each active root object stands.
    static void Show(string command, TextWriter output)
    {
        output.WriteLine($"-- {command} (time {Time.time.ToString("0.00", CultureInfo.InvariantCulture)})");
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => !string.IsNullOrEmpty(t.text)))
        {
            output.WriteLine($"{text.name}: {text.text}");
        }
        // Root objects sharing a name share one line with a count; three enemy copies print
        // "Enemy(Clone) x3 at" and three positions. The inactive Prefabs root is skipped.
        foreach (IGrouping<string, Transform> group in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).GroupBy(t => t.name))
        {
            string count = group.Count() > 1 ? " x" + group.Count() : "";
            output.WriteLine(group.Key + count + " at " + string.Join(" ", group.Select(t => FormattableString.Invariant($"({t.position.x:0.0}, {t.position.y:0.0})"))));
        }
    }
}
