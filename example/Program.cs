// The program's start: loads "Main Menu" on the stand-in engine and plays it from commands on
// standard input, one a line, as Unity's host passes on keyboard, mouse, contacts and UI clicks.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        // The loop ends at the end of standard input, or after a frame in which a script called
        // Application.Quit, which sets quitRequested.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // A failing command prints only its message, and the loop goes on. Script methods are
            // invoked with DoNotWrapExceptions, so a script's own exception arrives here rather
            // than a TargetInvocationException.
            try { Console.Write(Command(line)); }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    public static void Start()
    {
        // The scene list is static, so calling Start again reloads scene 0 without registering the
        // two scenes a second time.
        if (SceneManager.scenes.Count == 0) Scenes.Register();
        // LoadScene only records the index. The scene is built at the end of the next Frame, in
        // SceneManager.LoadPending.
        SceneManager.LoadScene(0);
        // The first frame loads the scene, the second is the scene's own first frame.
        PlayerLoop.Frame();
        PlayerLoop.Frame();
    }

    /// <summary>Carries out one command; each but wait and show is followed by one frame.</summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        // Only touch, stay and leave set this. Frame runs it after the physics step, so the
        // handlers see positions that have already moved this frame.
        Action contacts = null;
        switch (words[0])
        {
            case "press": Input.Press(Enum.Parse<KeyCode>(words[1])); break;
            case "release": Input.Release(Enum.Parse<KeyCode>(words[1])); break;
            case "click": Input.Press(KeyCode.Mouse0); Input.Release(KeyCode.Mouse0); break;
            // mouseDelta keeps this value for every later frame until the next look command
            // changes it.
            case "look": Input.mouseDelta = new Vector2(Number(words[1]), Number(words[2])); break;
            case "wait":
                // Seconds become whole frames of 0.02 s. For example, "wait 0.3" gives 15 frames
                // and "wait 1" gives 50. The count ignores Time.timeScale, so at time scale 0.5
                // each of those frames advances only 0.01 s.
                for (int frame = (int)Math.Round(Number(words[1]) / 0.02f); frame > 0; frame--) PlayerLoop.Frame();
                return "";
            case "touch": contacts = Contact("OnTriggerEnter", words); break;
            case "stay": contacts = Contact("OnTriggerStay", words); break;
            case "leave": contacts = Contact("OnTriggerExit", words); break;
            case "ui": Click(words); break;
            // The rest of the words is joined back into one name, so names with spaces work.
            // Inactive objects can be shown too.
            case "show": return words.Length == 1 ? ShowScene() : Show(Find(string.Join(" ", words.Skip(1)), false));
            default: throw new ArgumentException("unknown command: " + words[0]);
        }
        // Each input command gets exactly one frame. Its actions are polled at the frame's start,
        // and a key pressed here counts as down only during this frame.
        PlayerLoop.Frame(contacts);
        return "";
    }

    /// <summary>
    /// Returns the first object in scene order with that name. For the five objects named "Coin",
    /// that is the first one still in the scene.
    /// </summary>
    public static GameObject Find(string name, bool activeOnly) =>
        SceneManager.objects.FirstOrDefault(o => o.name == name && (o.activeSelf || !activeOnly))
        ?? throw new ArgumentException("no " + (activeOnly ? "active " : "") + "object named " + name);

    /// <summary>
    /// Invariant culture makes "0.5" parse the same under any locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static Action Contact(string message, string[] words)
    {
        // Both objects are looked up now, before the frame, and each must be active, or the
        // command throws.
        GameObject a = Find(words[1], true), b = Find(words[2], true);
        return () =>
        {
            // Each side receives the other's Collider, a first and then b. An object without a
            // Collider sends null.
            a.SendMessage(message, b.GetComponent<Collider>());
            b.SendMessage(message, a.GetComponent<Collider>());
        };
    }

    static void Click(string[] words)
    {
        // The argument is expected as Type.Method. Without a dot, parts[1] does not exist and the
        // command fails.
        string[] parts = words[1].Split('.');
        // Takes the first component whose type name matches, across all objects in the scene,
        // inactive ones included.
        Component script = SceneManager.objects.SelectMany(o => o.components).FirstOrDefault(c => c.GetType().Name == parts[0])
            ?? throw new ArgumentException("no script " + parts[0] + " in the scene");
        // GetMethod(string) finds public methods only, and throws AmbiguousMatchException for a
        // name with several overloads.
        MethodInfo method = script.GetType().GetMethod(parts[1])
            ?? throw new ArgumentException("no method " + words[1]);
        // At most one argument is passed, converted to the first parameter's type. For example,
        // "0.5" becomes the float 0.5 for a float parameter. Without an argument, null is passed,
        // which fits a method that takes no parameters.
        object[] arguments = words.Length > 2
            ? new[] { Convert.ChangeType(words[2], method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) }
            : null;
        method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    /// <summary>
    /// A header line, then one line for each object in scene order, with inactive objects marked.
    /// </summary>
    static string ShowScene() =>
        $"scene \"{SceneManager.GetActiveScene().name}\", time scale {Time.timeScale}, cursor {(Cursor.visible ? "visible" : "hidden")}, quality {QualitySettings.GetQualityLevel()}\n"
        + string.Concat(SceneManager.objects.Select(o => "  " + o.name + (o.activeSelf ? "" : " (inactive)") + "\n"));

    /// <summary>
    /// Lists the public instance and static fields of every component except Transform. Fields
    /// declared on Object and Component, name and gameObject, are left out.
    /// </summary>
    static string Show(GameObject o) =>
        $"{o.name} ({(o.activeSelf ? "active" : "inactive")}) at {o.transform.position}\n"
        + string.Concat(o.components.Where(c => !(c is Transform)).Select(c => "  " + c.GetType().Name + ": " + string.Join(", ",
            c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(f => f.DeclaringType != typeof(Object) && f.DeclaringType != typeof(Component))
                .Select(f => f.Name + " " + Format(f.GetValue(c)))) + "\n"));

    /// <summary>
    /// The string case must come before IEnumerable, because a string is enumerable, and
    /// IDictionary before IEnumerable for the same reason. Floats keep at most two decimals, so
    /// 0.333 shows as 0.33. Nested lists and dictionaries are formatted recursively.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "none",
        string text => "\"" + text + "\"",
        float number => number.ToString("0.##", CultureInfo.InvariantCulture),
        Object o => o.name,
        IDictionary map => "{" + string.Join(", ", map.Keys.Cast<object>().Select(k => k + " " + Format(map[k]))) + "}",
        IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]",
        _ => value.ToString()
    };
}
