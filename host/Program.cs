// The start: stands in for the engine's player. It lays out the scenes, loads scene 0, and plays
// the game from typed lines, one command a line, each followed by one frame.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each recognized command is acted on and then one Engine.Frame runs at the end of Run, so the
/// scripts see the input in that frame; the frame clears Input.keysDown and Input.touches as it
/// ends, so a key or touch lasts exactly one frame.
/// </summary>
public static class Commands
{
    /// <summary>
    /// The swipe's vertical distance in touch coordinates: from the start at (500, 800), up ends at
    /// (500, 1100) and down at (500, 500), well past the 100 that the play scene sets as the
    /// Player's minimum swipe distance.
    /// </summary>
    private const float swipeLength = 300;

    public static void Main()
    {
        // Scenes must be registered first, because LoadScene only records the index and the layout
        // runs at the end of the next frame; that frame lays out scene 0 and calls Awake, and
        // Start follows at the start of the first command's frame.
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Carries out one typed line; a comment or blank line does nothing.</summary>
    public static void Run(string line)
    {
        // At most three words, so the third keeps its inner spaces: "type fieldName Ann Lee" gives
        // type, fieldName and "Ann Lee".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        string argument = words.Length > 1 ? words[1] : null;
        // A case whose guard fails, such as a missing argument or an object that cannot be found,
        // drops to default, which prints the line and runs no frame.
        switch (words[0])
        {
            case "key" when argument == "escape":
                Input.keysDown.Add(KeyCode.Escape);
                break;
            case "swipe" when argument == "up" || argument == "down":
                Vector2 start = new Vector2(500, 800);
                Input.touches = new[] { new Touch { position = start, phase = TouchPhase.Began } };
                // The Began touch gets a frame of its own and the Ended touch goes out with the
                // frame at the end of Run, so a swipe takes two frames.
                Engine.Frame();
                float length = argument == "up" ? swipeLength : -swipeLength;
                Input.touches = new[] { new Touch { position = new Vector2(start.x, start.y + length), phase = TouchPhase.Ended } };
                break;
            case "click" when argument != null:
                Click(argument);
                break;
            case "type" when Find(argument) != null:
                Find(argument).GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                break;
            // Both objects are told, each given the other as the collision's gameObject.
            case "collide" when words.Length == 3 && Find(argument) != null && Find(words[2]) != null:
                Find(argument).SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Find(words[2]) });
                Find(words[2]).SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Find(argument) });
                break;
            case "trigger" when words.Length == 3 && Find(argument) != null && Find(words[2]) != null:
                Find(argument).SendMessage("OnTriggerEnter2D", Find(words[2]).GetComponent<Collider2D>());
                break;
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // Runs round(seconds / step) frames and returns without the usual extra frame:
                // "wait 1" runs 50 frames, while "wait 0.01" gives exactly 0.5, which Math.Round
                // takes to the even 0, so no frame runs.
                for (int i = 0; i < Math.Round(seconds / Engine.step) && !Engine.quit; i++)
                {
                    Engine.Frame();
                }
                return;
            // Prints every object, or only those with the given name, in list order; one frame
            // still follows, as for any other command.
            case "show":
                foreach (GameObject gameObject in Engine.objects.Where(o => argument == null || o.name == argument))
                {
                    Console.WriteLine(Describe(gameObject));
                }
                break;
            default:
                Console.WriteLine("unknown command or object: " + line);
                return;
        }
        Engine.Frame();
    }

    /// <summary>
    /// A missing argument gives null without a lookup, so the case guards fail.
    /// </summary>
    private static GameObject Find(string name) => name == null ? null : GameObject.Find(name);

    /// <summary>A button press: the public method NAME (or SCRIPT.NAME) of a script in the scene.</summary>
    private static void Click(string button)
    {
        string[] parts = button.Split('.');
        string methodName = parts[^1];
        // Candidates are public instance methods with no parameters declared by the script's own
        // class, not inherited ones; with a dot, the class name must also match the part before
        // it.
        var targets = Engine.objects.SelectMany(o => o.GetComponents<MonoBehaviour>())
            .Select(script => (script, method: script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, Type.EmptyTypes)))
            .Where(t => t.method != null && (parts.Length == 1 || t.script.GetType().Name == parts[0])).ToList();
        // Counts distinct classes, not objects: several instances of one class count once and the
        // first one found is invoked, while two classes with the method make the user name the
        // class.
        if (targets.Select(t => t.script.GetType()).Distinct().Count() != 1)
        {
            Console.WriteLine(targets.Count == 0 ? "no button " + button : "more than one script has " + button + ": write SCRIPT." + button);
            return;
        }
        try
        {
            targets[0].method.Invoke(targets[0].script, null);
        }
        catch (TargetInvocationException e)
        {
            // Reflection wraps the method's own exception; the inner one is printed and the
            // session goes on.
            Console.WriteLine("Exception in " + button + ": " + e.InnerException);
        }
    }

    /// <summary>The renderer's plain stand-in: what would be seen of one object.</summary>
    private static string Describe(GameObject gameObject)
    {
        // One line per object, with a part for each component kind it has; the Text-only
        // yourHighScore reads yourHighScore [Untagged] at (0, 4, 0) text "" until a script changes
        // its text.
        string text = $"{gameObject.name} [{gameObject.tag}] at {gameObject.transform.position}";
        if (gameObject.GetComponent<Text>() != null) text += $" text \"{gameObject.GetComponent<Text>().text}\"";
        if (gameObject.GetComponent<InputField>() != null) text += $" field \"{gameObject.GetComponent<InputField>().text}\"";
        if (gameObject.GetComponent<Image>() is Image image) text += $" image {(image.enabled ? "on" : "off")} {image.color}";
        if (gameObject.GetComponent<Animator>() != null) text += $" animator \"{gameObject.GetComponent<Animator>().state}\"";
        if (gameObject.GetComponent<BoxCollider2D>() != null) text += $" collider {gameObject.GetComponent<BoxCollider2D>().size}";
        return text;
    }
}
