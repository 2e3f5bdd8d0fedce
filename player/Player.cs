// The host's part of the engine: loads scenes given as text, runs frames and passes on clicks and
// contacts to the stand-in engine in stubs/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the game from typed lines, one command a line: scenes given as text, then frames,
/// looks, clicks, GUI clicks and contacts, and what to show.
/// </summary>
[Serializable]
public class Player
{
    /// <summary>
    /// Maps each contact command word to the message Engine.Contact sends. A contact line takes
    /// exactly two object names after the word, for example "hit ball wall"; with any other count
    /// it falls through to "unknown line".
    /// </summary>
    private static readonly Dictionary<string, string> contacts = new Dictionary<string, string>
    {
        { "enter", "OnTriggerEnter" }, { "stay", "OnTriggerStay" }, { "exit", "OnTriggerExit" },
        { "hit", "OnCollisionEnter" }, { "touch", "OnCollisionStay" }, { "leave", "OnCollisionExit" }
    };
    /// <summary>
    /// Holds the recorded lines of each scene by name. A second "scene" line with the same name
    /// replaces that scene's list.
    /// </summary>
    private readonly Dictionary<string, List<string>> scenes = new Dictionary<string, List<string>>();
    /// <summary>
    /// Assets are keyed by type name and text, so "Texture wall" and "AudioClip wall" are separate
    /// assets. The same key gives the same instance again, across scene loads too.
    /// </summary>
    private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
    /// <summary>
    /// This is non-null between "scene NAME" and "end". In that span each line goes into that
    /// scene's list instead of being run.
    /// </summary>
    private List<string> recording;

    public Player()
    {
        // Engine calls Build on every LoadScene, including a load that Application.LoadLevel
        // queues for the end of a frame.
        Engine.BuildScene = this.Build;
    }

    /// <summary>
    /// Reads the lines of the file named as the argument, or of standard input, until the input
    /// ends or the game quits.
    /// </summary>
    public static void Main(string[] args)
    {
        // With a file argument the lines come from that file, otherwise from standard input.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Player player = new Player();
        string line;
        // The quit flag is checked before each read, so no line after the one that made the game
        // quit is read.
        while (!Application.quit && (line = input.ReadLine()) != null)
        {
            player.Run(line);
        }
    }

    public void Run(string line)
    {
        line = line.Trim();
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // This runs after Trim, so blank lines and lines whose first non-blank character is # are
        // dropped even while recording and never land in a scene.
        if (words.Length == 0 || line.StartsWith("#"))
        {
            return;
        }
        if (this.recording != null)
        {
            if (line == "end")
            {
                this.recording = null;
                // A scene loads at "end" only when exactly one scene is recorded; redefining that
                // same scene also reloads it. With two or more scenes none loads here, and loading
                // must come from Application.LoadLevel during a frame.
                if (this.scenes.Count == 1)
                {
                    Engine.LoadScene(this.scenes.Keys.First());
                }
            }
            else
            {
                this.recording.Add(line);
            }
            return;
        }
        // An error such as an unknown object or a bad number is printed as its message, and the
        // next line is read as usual.
        try
        {
            this.Command(words, line);
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
    }

    private void Command(string[] words, string line)
    {
        // This is everything after the command word with its inner spaces kept. So "gui New Game"
        // looks for the button text "New Game".
        string rest = line.Substring(words[0].Length).Trim();
        if (contacts.ContainsKey(words[0]) && words.Length == 3)
        {
            Engine.Contact(Find(words[1]), Find(words[2]), contacts[words[0]]);
        }
        else if (words[0] == "scene" && words.Length == 2)
        {
            // Starts recording into a fresh list, replacing any scene already recorded under this
            // name.
            this.recording = this.scenes[words[1]] = new List<string>();
        }
        else if (words[0] == "frames" && words.Length == 2)
        {
            // A count of zero or less runs no frame. Text that is not a whole number makes
            // int.Parse throw, which Run prints.
            for (int n = int.Parse(words[1]); n > 0; n--)
            {
                Engine.Frame();
            }
        }
        else if (words[0] == "look" && words.Length == 2)
        {
            Engine.Look(Find(words[1]));
        }
        else if (words[0] == "click" && words.Length == 2)
        {
            Engine.Click(Find(words[1]));
        }
        else if (words[0] == "gui" && words.Length > 1)
        {
            // Only buttons that the last frame drew can be found.
            if (!Engine.ClickGui(rest))
            {
                Console.WriteLine("no button " + rest + " on the screen");
            }
        }
        else if (words[0] == "show" && words.Length == 2)
        {
            Console.WriteLine(Show(Find(words[1])));
        }
        else if (words[0] == "statics" && words.Length == 2)
        {
            // Lists public and non-public static fields of the named type with their current
            // values.
            foreach (FieldInfo field in TypeNamed(words[1]).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Console.WriteLine(field.Name + " = " + field.GetValue(null));
            }
        }
        else if (line == "screen")
        {
            // This prints the last OnGUI pass, the one drawn without the click.
            GUI.drawn.ForEach(d => Console.WriteLine(d.Item1 + " " + d.Item2 + " " + d.Item3));
        }
        else
        {
            Console.WriteLine("unknown line: " + line);
        }
    }

    /// <summary>
    /// Makes the objects of a scene from its lines; the inspector values are set last, once every
    /// object is there.
    /// </summary>
    private void Build(string name)
    {
        // For an unknown name nothing is built. LoadScene has already removed the old objects, so
        // the scene stays empty.
        if (!this.scenes.TryGetValue(name, out List<string> lines))
        {
            return;
        }
        // False sorts before true and OrderBy is stable. So "object" and "add" lines run first in
        // their own order, then the "set" lines in theirs, and a set may name an object made by a
        // later line.
        foreach (string line in lines.OrderBy(l => l.StartsWith("set ")))
        {
            // A bad line is printed and skipped, and the rest of the scene still builds.
            try
            {
                this.BuildLine(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    private void BuildLine(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The accepted forms by word count are 2 for name, 3 for name and tag, 5 for name and x y
        // z, and 6 for name, tag and x y z. Counts of 4 and 7 or more are rejected.
        if (words[0] == "object" && words.Length > 1 && words.Length != 4 && words.Length < 7)
        {
            GameObject created = new GameObject(words[1]);
            // Every object gets a Collider, so the rays of look, click and mouse-over can meet it.
            created.AddComponent(typeof(Collider));
            if (words.Length == 3 || words.Length == 6)
            {
                created.tag = words[2];
            }
            if (words.Length >= 5)
            {
                // For both 5 and 6 words the last three are x, y and z. For example "object box 1
                // 2 3" puts box at (1, 2, 3).
                created.transform.position = new Vector3(Number(words[words.Length - 3]), Number(words[words.Length - 2]), Number(words[words.Length - 1]));
            }
        }
        else if (words[0] == "add" && words.Length > 2)
        {
            GameObject target = Find(words[1]);
            // Each word after the object name is a type name, added in the order given.
            foreach (string type in words.Skip(2))
            {
                target.AddComponent(TypeNamed(type));
            }
        }
        else if (words[0] == "set" && words.Length > 2 && words[1].Split('.').Length == 3)
        {
            string[] path = words[1].Split('.');
            Component component = Find(path[0]).GetComponent(TypeNamed(path[1])) ?? throw new ArgumentException(path[0] + " has no " + path[1]);
            FieldInfo field = component.GetType().GetField(path[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? throw new ArgumentException(path[1] + " has no field " + path[2]);
            // The value is all text after the second word, spaces kept. For example "set
            // door.Sign.text Keep out" sets "Keep out".
            field.SetValue(component, this.Value(field.FieldType, line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries)[2]));
        }
        else
        {
            Console.WriteLine("unknown scene line: " + line);
        }
    }

    /// <summary>
    /// An inspector value: an object's component for a component field, an asset by its name,
    /// else a number, true or false, or text.
    /// </summary>
    private object Value(Type type, string text)
    {
        if (type == typeof(GameObject))
        {
            return Find(text);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            // If the named object has no such component, the field is set to null.
            return Find(text).GetComponent(type);
        }
        if (typeof(Object).IsAssignableFrom(type))
        {
            string key = type.Name + " " + text;
            if (!this.assets.ContainsKey(key))
            {
                // A new asset is made with its parameterless constructor and carries only its
                // name.
                this.assets[key] = (Object)Activator.CreateInstance(type);
                this.assets[key].name = text;
            }
            return this.assets[key];
        }
        // Other fields take the text converted in invariant culture. For example "1.5" becomes 1.5
        // for a float, "true" becomes true for a bool, and a string field gets the text as it is.
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    private static string Show(GameObject shown)
    {
        Transform t = shown.transform;
        // A missing parent is shown as "none".
        string line = shown.name + " position " + t.position + " rotation " + t.rotation.eulerAngles + " scale " + t.localScale + " parent " + Object.NameOf(t.parent);
        Rigidbody body = shown.GetComponent<Rigidbody>();
        if (body)
        {
            // Mass is shown with two decimals in invariant culture, so 1 prints as "1.00".
            line += " velocity " + body.velocity + " mass " + body.mass.ToString("F2", CultureInfo.InvariantCulture);
        }
        Animation animation = shown.GetComponent<Animation>();
        if (animation)
        {
            line += " animation " + (animation.playing ?? "none");
        }
        Renderer renderer = shown.GetComponent<Renderer>();
        if (renderer)
        {
            line += " color " + renderer.material.color + " texture " + Object.NameOf(renderer.material.mainTexture);
        }
        return line;
    }

    private static GameObject Find(string name)
    {
        // The thrown message names the object, and Run or Build prints it.
        return GameObject.Find(name) ?? throw new ArgumentException("no object " + name);
    }

    private static Type TypeNamed(string name)
    {
        Assembly game = typeof(Player).Assembly;
        // The given name is tried first, then the same name under UnityEngine. Both lookups search
        // only the assembly that holds Player.
        return game.GetType(name) ?? game.GetType("UnityEngine." + name) ?? throw new ArgumentException("no type " + name);
    }

    private static float Number(string text)
    {
        // Invariant culture makes "1.5" parse as one and a half whatever the machine's culture.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
