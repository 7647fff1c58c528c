/*
 * Runs the game from the console. Main boots the tournament settings and the menu scene, then
 * passes each input line to Command until the input ends, printing an exception's message instead
 * of stopping. Command advances time, presses a key, or lists the loaded scenes as indented trees.
 * Otherwise it finds a named object and shows it, sets its slider or invokes a public method on
 * it. Find picks the newest object of a name, and Tree and Describe only format what they are
 * given.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: the tournament's settings from key=value arguments, the scenes, then one typed
/// command a line standing in for a tap, until the input ends.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Boot(args);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                // A missing word, as in "show" with no name, throws IndexOutOfRangeException; only
                // its message is printed and the loop goes on.
                Console.WriteLine(e.Message);
            }
        }
    }

    public static void Boot(params string[] args)
    {
        Engine.Reset();
        // Each argument splits at its first '=' only, so "seed=a=b" maps seed to "a=b", and an
        // argument with no '=' maps to itself. A repeated key makes ToDictionary throw, and Boot
        // sits outside Main's try.
        SkillzCrossPlatform.Setup(args.Select(a => a.Split('=', 2)).ToDictionary(p => p[0], p => p.Last()));
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        // One frame before the first command; it calls SceneManager.Apply before any Start or
        // Update, so the menu load takes effect here.
        Engine.Frame();
    }

    // The newest object of that name, so a scene loaded over another comes first.
    public static GameObject Find(string name) => Engine.Objects.LastOrDefault(o => o.name == name);

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "wait":
                // Runs round(seconds / 0.01) frames, so "wait 0.5" runs 50 frames and "wait 0.004"
                // runs none.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "key":
                if (!Enum.TryParse(words[1], out KeyCode key))
                {
                    Console.WriteLine("No key " + words[1]);
                    return;
                }
                Input.Press(key);
                return;
            case "scenes":
                foreach (Scene scene in Engine.Scenes)
                {
                    Console.WriteLine(scene.name + " [" + scene.buildIndex + "]");
                    foreach (GameObject root in scene.GetRootGameObjects())
                    {
                        Tree(root.transform, "  ");
                    }
                }
                return;
            case "click":
            case "slide":
            case "show":
                break;
            default:
                Console.WriteLine("No command " + words[0]);
                return;
        }

        // Click, slide and show all resolve words[1] through Find, but only click also requires
        // the object to be active in the hierarchy.
        GameObject target = Find(words[1]);
        if (target == null)
        {
            Console.WriteLine("No object " + words[1]);
        }
        else if (words[0] == "show")
        {
            Console.WriteLine(Describe(target));
        }
        else if (words[0] == "slide")
        {
            Slider slider = target.GetComponent<Slider>();
            if (slider == null)
            {
                Console.WriteLine(words[1] + " is no slider");
                return;
            }
            // Parsed with the invariant culture, so "0.5" means one half whatever the machine's
            // locale.
            slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
        }
        else if (!target.activeInHierarchy)
        {
            Console.WriteLine(words[1] + " is not shown");
        }
        else
        {
            // The first script on the object that has a public method of that name gets the call;
            // GetMethod throws if that name is overloaded.
            MonoBehaviour script = target.GetComponents<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetMethod(words[2]) != null);
            if (script == null)
            {
                Console.WriteLine(words[1] + " has no method " + words[2]);
                return;
            }
            MethodInfo method = script.GetType().GetMethod(words[2]);
            // Every parameter is converted from the same fourth word, so "click X SetScore 3"
            // passes 3 to each. A method with no parameters never reads it.
            object[] arguments = method.GetParameters().Select(p => Convert.ChangeType(words[3], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            // DoNotWrapExceptions lets the method's own exception reach Main's catch, so its
            // message prints rather than that of a TargetInvocationException.
            method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    static void Tree(Transform transform, string indent)
    {
        Console.WriteLine(indent + transform.gameObject.name);
        for (int i = 0; i < transform.childCount; i++)
        {
            Tree(transform.GetChild(i), indent + "  ");
        }
    }

    static string Describe(GameObject go)
    {
        RectTransform transform = go.transform;
        string line = go.name + (go.activeInHierarchy ? ": shown" : ": hidden") + ", position " + transform.anchoredPosition + ", scale " + transform.localScale;
        if (go.GetComponent<Text>() is Text text)
        {
            line += ", text \"" + text.text + "\", colour " + text.color;
        }
        if (go.GetComponent<Image>() is Image image)
        {
            // A null sprite adds an empty name, since concatenating null gives an empty string.
            line += ", sprite " + image.sprite?.name + ", colour " + image.color;
        }
        if (go.GetComponent<Slider>() is Slider slider)
        {
            line += ", value " + slider.value;
        }
        if (go.GetComponent<Button>() is Button button)
        {
            line += ", interactable " + button.interactable;
        }
        if (go.GetComponent<CanvasGroup>() is CanvasGroup group)
        {
            line += ", alpha " + group.alpha;
        }
        if (transform.childCount > 0)
        {
            line += ", children " + string.Join(" ", Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i).gameObject.name));
        }
        return line;
    }
}
