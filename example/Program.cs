// The host's part and no more: loads the main scene, runs frames, delivers the clicks and keys typed
// on standard input and prints the screen (every active Text as "path: text") after each line.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument, when given, is the save folder; otherwise a "save" folder beside the
        // executable is used, and it is set before the scene is built.
        Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "save");
        GameStart.Launch();
        // Runs the loop for 0.1, the same unit the wait command takes, so the first screen shows
        // the scene after its first frames.
        PlayerLoop.Run(0.1f);
        Console.Write(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with "#" are skipped without an echo or a printed
            // screen.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // A failing command prints its message after "!" and input goes on; the screen is
            // printed either way.
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + e.Message);
            }
            Console.Write(Screen());
        }
    }

    /// <summary>
    /// Every command except wait is followed by exactly one frame, so its effect is on the printed
    /// screen; wait runs its own frames and returns before that. For "click /Canvas/x 10 20" the
    /// click lands at (10, 20), while with fewer than four words the point is null.
    /// </summary>
    private static void Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                EventSystem.Click(Find(words[1]), words.Length > 3 ? new Vector2(Number(words[2]), Number(words[3])) : (Vector2?)null);
                break;
            case "enter":
                EventSystem.Enter(Find(words[1]));
                break;
            case "exit":
                EventSystem.Exit(Find(words[1]));
                break;
            case "scroll":
                EventSystem.Scroll(Find(words[1]), Number(words[2]));
                break;
            case "key":
                // The name must match a KeyCode member as written; otherwise Enum.Parse throws and
                // the error is printed with "!".
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            case "wait":
                PlayerLoop.Run(Number(words[1]));
                return;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        PlayerLoop.Frame();
    }

    private static GameObject Find(string path)
    {
        // GameObject.Find only sees active objects, so a hidden or missing path throws with its
        // name.
        return GameObject.Find(path) ?? throw new ArgumentException("no active object " + path);
    }

    /// <summary>
    /// Invariant culture, so "0.5" reads the same under any locale.
    /// </summary>
    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    private static string Screen()
    {
        var screen = new StringBuilder();
        for (var i = 0; i < SceneManager.sceneCount; i++)
        {
            foreach (var root in SceneManager.GetSceneAt(i).GetRootGameObjects())
            {
                Print(root.transform, "", screen);
            }
        }
        return screen.ToString();
    }

    /// <summary>
    /// Walks depth first and stops at an inactive object, which hides its whole subtree. Paths join
    /// names with "/" from the root, e.g. "/Canvas/GameUI/minerals". Newlines in a text become " |
    /// ". A text is marked "[locked]" when the nearest Selectable on it or above it is not
    /// interactable.
    /// </summary>
    private static void Print(Transform transform, string parentPath, StringBuilder screen)
    {
        if (!transform.gameObject.activeInHierarchy) return;
        var path = parentPath + "/" + transform.name;
        var text = transform.GetComponent<Text>();
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
        {
            var control = transform.GetComponentInParent<Selectable>();
            screen.Append(path).Append(": ").Append(text.text.Replace("\n", " | "))
                  .AppendLine(control != null && !control.interactable ? "  [locked]" : "");
        }
        for (var i = 0; i < transform.childCount; i++)
        {
            Print(transform.GetChild(i), path, screen);
        }
    }
}
