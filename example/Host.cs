/*
 * Drives the game from typed commands over a simulated clock. Start resets Engine, points the ad
 * config and image base at the data folder, registers the four scene builders, loads Menu and runs
 * one second of frames, so Awake, Start and the first updates have run before any command. Do
 * splits a line into a verb and the rest. show prints the shown scene tree, and wait and swipe run
 * their own frames. Every other verb, and any command that throws, ends with exactly one
 * Engine.Step. A verb it does not know is read as Object.Method and called by reflection, like a
 * Unity button.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

// The host's part that Unity plays: registers the scenes, runs frames in simulated time and
// passes on the player's input from typed commands.
public static class Host
{
    public static string DataFolder
    {
        get { return Path.Combine(AppContext.BaseDirectory, "data"); }
    }

    // The ad config comes from the shipped ServerXML.xml unless another address is given.
    public static void Start(string saveFolder, string xmlUrl = null)
    {
        Engine.Reset(saveFolder);
        // A local path becomes a file URI here, so the default has the same form as a web address
        // passed in xmlUrl.
        JAds.xmlUrl = xmlUrl ?? new Uri(Path.Combine(DataFolder, "ServerXML.xml")).AbsoluteUri;
        // The trailing slash keeps the URI ending in '/', so a file name appended to it lands
        // inside the data folder.
        JAds.imagePathUrl = new Uri(DataFolder + "/").AbsoluteUri;
        Engine.RegisterScene("Menu", Scenes.BuildMenu);
        // InGame and InGame2 share one builder; InGame3 gets the arena.
        Engine.RegisterScene("InGame", Scenes.BuildSpinGame);
        Engine.RegisterScene("InGame2", Scenes.BuildSpinGame);
        Engine.RegisterScene("InGame3", Scenes.BuildArena);
        Engine.LoadScene("Menu");
        Engine.Run(1);
    }

    // One command, then one frame.
    public static void Do(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // A null argument, when only a verb was typed, makes Press look for a method with no
        // parameters; wait or swipe without a number throw in float.Parse and land in the catch.
        string arg = words.Length > 1 ? words[1].Trim() : null;
        try
        {
            switch (words[0])
            {
                case "show":
                    Show();
                    return;
                // wait returns without the extra Step because Engine.Run steps itself: at 1/30 s a
                // frame, 'wait 2' runs 60 frames.
                case "wait":
                    Engine.Run(Number(arg));
                    return;
                // swipe also returns early; its three frames come from Swipe.
                case "swipe":
                    Swipe(Number(arg));
                    return;
                case "key":
                    // The key counts as pressed only during the Step that follows, since
                    // Input.EndFrame clears it at that frame's end.
                    Input.PressKey(Enum.Parse<KeyCode>(arg));
                    break;
                case "axis":
                    // 'axis Horizontal -1' splits into the axis name and -1; a missing value makes
                    // axis[1] throw into the catch.
                    string[] axis = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    CrossPlatformInputManager.SetAxis(axis[0], Number(axis[1]));
                    break;
                case "focus":
                    Engine.Focus(bool.Parse(arg));
                    break;
                case "press":
                    // Only an active object is found here, and its Button's onClick listeners run
                    // at once, before the frame is stepped.
                    Find(arg, false).GetComponent<Button>().onClick.Invoke();
                    break;
                default:
                    // Any other verb names an object and a method, e.g. 'Thing.Act 3' calls a
                    // one-parameter Act on a script of the active object Thing, with 3 converted
                    // to the parameter's type.
                    Press(words[0], arg);
                    break;
            }
        }
        catch (Exception e)
        {
            // Reflection wraps a method's exception in TargetInvocationException, so the inner
            // one's message is shown; the frame below still runs.
            Console.WriteLine("Cannot do '" + line.Trim() + "': " + (e.InnerException ?? e).Message);
        }
        // This frame sees the command's input and carries out its destroys and scene changes.
        Engine.Step();
    }

    static float Number(string text)
    {
        // Invariant culture, so '0.5' parses the same under any system locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    // A finger drag of dx pixels, over three frames.
    static void Swipe(float dx)
    {
        // The finger goes down at (200, 400) on the first frame, moves by dx on the second and
        // lifts on the third, so a script sees button-down and button-up in separate frames;
        // 'swipe -300' ends at x = -100.
        Input.mousePosition = new Vector3(200, 400);
        Input.SetMouseButton(true);
        Engine.Step();
        Input.mousePosition = new Vector3(200 + dx, 400);
        Engine.Step();
        Input.SetMouseButton(false);
        Engine.Step();
    }

    // A button press: a public method of a script on the named scene object, as a Unity button calls it.
    static void Press(string target, string arg)
    {
        // The last dot splits off the method, so an object name may hold dots: 'A.B.Run' looks up
        // object 'A.B' and method 'Run'; with no dot, Substring throws and Do's catch reports it.
        int dot = target.LastIndexOf('.');
        GameObject go = Find(target.Substring(0, dot), false);
        string name = target.Substring(dot + 1);
        int argCount = arg == null ? 0 : 1;
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            // GetMethods without flags lists public methods, inherited ones too, so only public
            // methods can be called; the first with that name and parameter count wins, and
            // scripts are tried in component order.
            MethodInfo method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            if (method == null)
                continue;
            object[] args = argCount == 0 ? new object[0] : new[] { Argument(arg, method.GetParameters()[0].ParameterType) };
            method.Invoke(script, args);
            return;
        }
        throw new MissingMethodException("no public " + name + " on " + go.name);
    }

    static object Argument(string arg, Type type)
    {
        // A GameObject argument may be inactive, unlike the target, so a hidden object can be
        // passed.
        if (type == typeof(GameObject))
            return Find(arg, true);
        if (type == typeof(bool))
            return bool.Parse(arg);
        if (type == typeof(string))
            return arg;
        // Other types, such as int or float, go through Convert with the invariant culture, so
        // '2.5' works for a float parameter.
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    public static GameObject Find(string name, bool includeInactive)
    {
        // Searches depth-first through each root in creation order; the first object with that
        // name wins.
        GameObject found = Engine.Roots.SelectMany(Hierarchy)
            .FirstOrDefault(go => go.name == name && (includeInactive || go.activeInHierarchy));
        if (!found)
            throw new ArgumentException("no scene object named " + name);
        return found;
    }

    static System.Collections.Generic.IEnumerable<GameObject> Hierarchy(GameObject go)
    {
        yield return go;
        for (int i = 0; i < go.transform.childCount; i++)
            foreach (GameObject child in Hierarchy(go.transform.GetChild(i).gameObject))
                yield return child;
    }

    // Shown: active, not scaled to zero, not animated out, its renderer and canvas on.
    public static bool IsShown(GameObject go)
    {
        Vector3 scale = go.transform.localScale;
        // Matches how Scenes hides pages by zero scale. An Animator whose Index was never set
        // reads 0 and so counts as hidden. activeSelf suffices because Show only descends through
        // parents already shown.
        return go.activeSelf && scale.x != 0 && scale.y != 0
            && (!go.GetComponent<Animator>() || go.GetComponent<Animator>().GetInteger("Index") != 0)
            && (!go.GetComponent<SpriteRenderer>() || go.GetComponent<SpriteRenderer>().enabled)
            && (!go.GetComponent<Canvas>() || go.GetComponent<Canvas>().enabled);
    }

    // Plain objects of one name in a row show as one line with their count.
    static bool IsPlain(GameObject go)
    {
        // Only childless objects without text or collider are merged, so nothing with its own
        // details is lost in a count.
        return go.transform.childCount == 0 && !go.GetComponent<Text>() && !go.GetComponent<Collider2D>();
    }

    static void Show()
    {
        Console.WriteLine("Scene: " + Engine.sceneName + "   Coins: " + GameData.GetCoins());
        foreach (GameObject root in Engine.Roots.Where(IsShown).ToList())
            Show(root, "");
    }

    static void Show(GameObject go, string indent, int count = 1)
    {
        string line = indent + go.name + (count > 1 ? " (x" + count + ")" : "");
        if (go.GetComponent<Text>())
            line += ": \"" + go.GetComponent<Text>().text + "\"";
        Image image = go.GetComponent<Image>();
        if (image && image.sprite)
            line += " [" + image.sprite.name + "]";
        // Fill is printed only when below 1, e.g. ' fill 0.25'.
        if (image && image.fillAmount < 1)
            line += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        // Colliders print their world position and x scale, e.g. ' at 1.5,-2.0 scale 50'.
        if (go.GetComponent<Collider2D>())
            line += string.Format(CultureInfo.InvariantCulture, " at {0:0.0},{1:0.0} scale {2:0}",
                go.transform.position.x, go.transform.position.y, go.transform.localScale.x);
        Console.WriteLine(line);
        GameObject[] children = Enumerable.Range(0, go.transform.childCount)
            .Select(i => go.transform.GetChild(i).gameObject).Where(IsShown).ToArray();
        for (int i = 0, same; i < children.Length; i += same)
        {
            // Extends the run while the next sibling is also plain and has the first one's name;
            // with three plain 'Star' children in a row, the first prints as 'Star (x3)' and i
            // jumps past all three.
            for (same = 1; i + same < children.Length && IsPlain(children[i]) && IsPlain(children[i + same])
                && children[i + same].name == children[i].name; same++)
            {
            }
            Show(children[i], indent + "  ", same);
        }
    }
}
