// The start: plays the engine's part. Builds the named scene (Cover when none is named), then runs
// the commands read from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play
{
    /// <summary>
    /// Seconds per frame; every step that the commands and Settle take advances time by this much.
    /// </summary>
    public const float Frame = 0.02f;
    public static string scene;

    public static void Main(string[] args)
    {
        // A script's Application.Quit raises quitting, which ends the process at once rather than
        // returning to the read loop.
        Application.quitting += () => Environment.Exit(0);
        Load(args.Length > 0 ? args[0] : "Cover");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // Reflection wraps a script's exception in TargetInvocationException, so the inner
                // exception's message is printed; a failed command never stops the loop.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
    }

    public static void Load(string name)
    {
        SceneManager.LoadScene(name);
        Settle();
    }

    // Builds the scene that a script asked for, and runs its first frame.
    static void Settle()
    {
        // Loops because a scene's first frame may load another. Loading's Start loads the scene it
        // was given, so one pass builds Loading and the next builds the level.
        while (SceneManager.pending != null)
        {
            scene = SceneManager.pending;
            // Cleared before Build, so a load asked for during the build or its first frame gets a
            // pass of its own.
            SceneManager.pending = null;
            Console.WriteLine("scene " + scene);
            Scenes.Build(scene);
            Engine.Step(Frame);
        }
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "click":
                Click(Find(words[1]), words[2], words.Skip(3).ToArray());
                break;
            case "key":
                // Key names match case-insensitively; the key counts as down for this one frame,
                // since Step clears pressed keys at its end.
                Input.Press(Enum.Parse<KeyCode>(words[1], true));
                Engine.Step(Frame);
                break;
            case "wait":
                // Counts whole frames, rounded up: wait 1 gives ceil(50 - 0.001) = 50 frames and
                // wait 0.01 gives 1. The 1e-3 keeps a quotient a hair over a whole number from
                // costing an extra frame.
                for (int i = (int)Math.Ceiling(double.Parse(words[1], CultureInfo.InvariantCulture) / Frame - 1e-3); i > 0; i--)
                {
                    Engine.Step(Frame);
                    Settle();
                }
                break;
            case "show":
                foreach (var go in Engine.objects.Where(o => o.activeInHierarchy))
                {
                    Console.WriteLine(string.Join(" ", new[] { go.name }.Concat(go.GetComponents<Component>().Select(Describe).Where(s => s != null))));
                }
                break;
            default:
                throw new ArgumentException("commands: click OBJECT METHOD [ARGS], key K, wait SECONDS, show");
        }
        // So a click that loads a scene has it built before the next command is read.
        Settle();
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    // Calls the method on each of the object's components that has it, as a button or toggle would.
    static void Click(GameObject go, string method, string[] args)
    {
        bool called = false;
        foreach (var c in go.GetComponents<Component>())
        {
            // Matched by name and parameter count only; the first such method of the component's
            // type is the one called.
            var m = Engine.Method(c, method, args.Length);
            if (m != null)
            {
                m.Invoke(c, m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray());
                called = true;
            }
        }
        if (!called)
        {
            throw new ArgumentException(go.name + " has no " + method + " taking " + args.Length + " arguments");
        }
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(Transform[]))
        {
            return arg.Split(',').Select(n => Find(n).transform).ToArray();
        }
        // A component argument names an active object; its first component of that type is passed,
        // or null if it has none.
        if (typeof(Component).IsAssignableFrom(type))
        {
            return Find(arg).GetComponent(type);
        }
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Gives one item of state per component kind, or null to leave it out. The first matching case
    /// wins, and a Transform shows only off the origin, e.g. pos=(0.00, 0.00, 3.00) for Point2.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        Text t => "text=\"" + t.text.Replace("\n", "\\n") + "\"",
        Toggle t => "on=" + t.isOn,
        Slider s => "value=" + s.value.ToString("0.00", CultureInfo.InvariantCulture),
        Image i => "fill=" + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture),
        Renderer r => "colour=" + r.material.color,
        Animator a => "anim=" + a.state,
        UITween u => "tween=" + u.shown.ToString("0.00", CultureInfo.InvariantCulture),
        ItemBuyButton b => "unlocked=" + b.data.isunlcok,
        VehicleController v => "canUse=" + v.isCanUse,
        GoUpTriger g => "havePeople=" + g.havePeople,
        Transform t when t.position.magnitude > 0 => "pos=" + t.position,
        _ => null
    };
}
