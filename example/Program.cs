// The example: does the engine's part, running the screens in frames of 1/60 s from typed commands.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each Engine.Step advances time by this length, and Step scales it by Time.timeScale.
    /// </summary>
    public const float Frame = 1 / 60f;

    public static void Main()
    {
        // Index 0 of the build list that Screens.Boot fills is the intro screen.
        Screens.Boot(0);
        string line;
        // The check runs before each read, so the loop ends at end of input or as soon as a
        // command leaves Application.quitCalled set.
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
        {
            string output = Run(line);
            // Commands that only advance time return "", so nothing is printed for them.
            if (output != "")
            {
                Console.WriteLine(output);
            }
        }
        if (Application.quitCalled)
        {
            Console.WriteLine("The game quit.");
        }
    }

    /// <summary>
    /// Carries out one command and returns what it prints; an unknown one changes nothing.
    /// </summary>
    public static string Run(string line)
    {
        // A null separator array splits on any whitespace, and dropping empty entries turns "
        // wait   2 " into ["wait", "2"] and a blank line into no words.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Everything after the command word is rejoined with single spaces, so a name with spaces
        // such as "2 Players" reaches Click and Show whole.
        string rest = string.Join(" ", words.Skip(1));
        float seconds = 0;
        // The last word is tried as the duration, so "hold A 0.5" gives seconds 0.5.
        bool timed = words.Length > 1 && float.TryParse(words[^1], out seconds);
        // Only the second word is tried as a key, and only an exact KeyCode name counts, as in
        // "press Return".
        KeyCode? key = words.Length > 1 && Enum.IsDefined(typeof(KeyCode), words[1]) ? Enum.Parse<KeyCode>(words[1]) : null;
        switch (words.FirstOrDefault())
        {
            // A failed when-guard falls through to default, so "wait soon" or "press Z Z" is
            // reported as unknown.
            case "wait" when words.Length == 2 && timed:
                Wait(seconds);
                return "";
            case "hold" when words.Length == 3 && timed && key != null:
                Hold(key.Value, seconds);
                return "";
            case "press" when words.Length == 2 && key != null:
                // Wait rounds Frame / Frame to 1 step, so the key is held for exactly one frame.
                Hold(key.Value, Frame);
                return "";
            case "click":
                return Click(rest) ? "" : "No button or toggle named '" + rest + "' here.";
            case "show":
                return Show(rest);
            // An empty line has no first word.
            case null:
                return "";
            default:
                return "Unknown command: " + line;
        }
    }

    public static void Wait(float seconds)
    {
        // The frame count is rounded, so 0.5 s gives 30 steps and 0.005 s gives none; the loop
        // also stops early once the game has quit.
        for (int i = 0; i < Math.Round(seconds / Frame) && !Application.quitCalled; i++)
        {
            Engine.Step(Frame);
        }
    }

    public static void Hold(KeyCode key, float seconds)
    {
        Input.Hold(key);
        Wait(seconds);
        Input.Release(key);
    }

    /// <summary>
    /// Presses a button or toggle of the current screen in one frame, as the engine's input does
    /// after Start. The screen's toggles form one group, so the one clicked is the one on.
    /// </summary>
    public static bool Click(string name)
    {
        // Find matches only objects active in the hierarchy and takes the first in play order; if
        // none matches, target and both parts stay null.
        GameObject target = GameObject.Find(name);
        Button button = target?.GetComponent<Button>();
        Toggle toggle = target?.GetComponent<Toggle>();
        if (toggle == null && button == null)
        {
            return false;
        }
        // The click runs as Step's input, after FixedUpdate and physics and before Update, so
        // scripts see it in the same frame and any load it asks for happens at that frame's end.
        Engine.Step(Frame, () =>
        {
            // An object that has both a Toggle and a Button is handled as a toggle.
            if (toggle == null)
            {
                button.onClick();
                return;
            }
            // Every toggle in play is visited, inactive ones too; clicking a toggle that is
            // already on leaves it on.
            foreach (Toggle other in Engine.objects.Select(o => o.GetComponent<Toggle>()).Where(t => t != null))
            {
                other.isOn = other == toggle;
            }
        });
        return true;
    }

    /// <summary>
    /// The screen: the scene, the game time and timeScale, then every object under its parent; or
    /// only the objects of that name and what is under them.
    /// </summary>
    public static string Show(string name)
    {
        var text = new StringBuilder();
        if (name == "")
        {
            // Only the whole screen gets this header, e.g. "Intro Screen, time 0.02, timeScale 1".
            text.AppendLine($"{SceneManager.GetActiveScene().name}, time {Time.time:0.00}, timeScale {Time.timeScale}");
        }
        // With no name the roots are listed, each with its tree; with a name, every object of that
        // name is listed, active or not.
        var shown = Engine.objects.Where(o => name == "" ? o.transform.parent == null : o.name == name).ToList();
        shown.ForEach(o => Describe(o, "", text));
        // An empty scene still returns its header, and TrimEnd drops the last line break.
        return shown.Count > 0 || name == "" ? text.ToString().TrimEnd() : "No object named '" + name + "'.";
    }

    static void Describe(GameObject shown, string indent, StringBuilder text)
    {
        Transform at = shown.transform;
        text.Append(indent + shown.name);
        text.Append(shown.tag != "Untagged" ? " #" + shown.tag : "");
        text.Append(shown.activeSelf ? "" : " (inactive)");
        // This is shown only when the local position is off zero, but it prints the world position
        // without z.
        text.Append(at.localPosition.x != 0 || at.localPosition.y != 0 ? " at " + (Vector2)at.position : "");
        // Rounding before the modulo turns 359.96 into 360, which becomes 0 and is not printed.
        float turned = MathF.Round(at.rotation.eulerAngles.z, 1) % 360;
        text.Append(turned != 0 ? $" turned {turned}" : "");
        // Only the x scale is checked and shown.
        text.Append(at.localScale.x != 1 ? " scale " + at.localScale.x : "");
        text.Append(Part<Text>(shown, part => $" \"{part.text}\""));
        text.Append(Part<Image>(shown, part => " image " + part.color));
        text.Append(Part<Canvas>(shown, part => " canvas " + (part.enabled ? "on" : "off")));
        text.Append(Part<Toggle>(shown, part => " toggle " + (part.isOn ? "on" : "off")));
        text.Append(Part<Button>(shown, part => " button"));
        text.Append(Part<SpriteRenderer>(shown, part => " sprite " + part.sprite?.name));
        text.Append(Part<Animator>(shown, part => " animator " + (part.enabled ? "on" : "off") + string.Concat(part.bools.Select(b => $" {b.Key}={b.Value}"))));
        // An audio source adds text only while its oneShot is set.
        text.Append(Part<AudioSource>(shown, part => part.oneShot == null ? "" : " played " + part.oneShot.name));
        text.Append(Part<Rigidbody2D>(shown, part => " velocity " + part.velocity));
        text.Append(Part<Players>(shown, part => $" speed {part.speed} " + (part.isAlive ? "alive" : "dead")));
        text.AppendLine();
        for (int i = 0; i < at.childCount; i++)
        {
            Describe(at.GetChild(i).gameObject, indent + "  ", text);
        }
    }

    static string Part<T>(GameObject shown, Func<T, string> describe) where T : Component
    {
        T part = shown.GetComponent<T>();
        // A missing part adds nothing, so each Append in Describe is empty for a part the object
        // lacks.
        return part == null ? "" : describe(part);
    }
}
