// Plays Unity's part: makes FileManager, loads the scenes from their wiring (Scenes.cs), runs the
// frames and turns each command into the input of a frame, printing what happens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Stands in for the Unity runtime behind a text script. Each command sets pointer, touch or GUI
/// input on Engine and steps frames, and each frame prints any change in the drawn GUI or the
/// skybox. Every printed line passes through Print, so a run of identical lines collapses into one
/// line and a count.
/// </summary>
public class Player
{
    /// <summary>
    /// Pointer rest position: Point moves the pointer back here for every named target, and swipe
    /// end points are offsets from it.
    /// </summary>
    private static readonly Vector3 Centre = new Vector3(400, 240, 0);
    private readonly TextWriter output;
    /// <summary>
    /// Print and Flush share these two: the last line written and how many identical lines have
    /// arrived since. Flush clears both.
    /// </summary>
    private string lastLine;
    private int repeats;
    /// <summary>
    /// Empty text and a null sky are the starting values, so a first frame that draws nothing, or
    /// has no skybox, prints nothing.
    /// </summary>
    private string lastGui = "";
    private Material lastSky;
    /// <summary>
    /// Where Press, Release and Move act. The move command adds to it until the next Point resets
    /// it.
    /// </summary>
    private Vector3 pointerPosition = Centre;

    public Player(string dataPath, int? seed, TextWriter output)
    {
        this.output = output;
        // The data folder is created first, and Engine.Reset gets its full path, so a relative
        // --data is resolved against the current directory once, at start.
        Directory.CreateDirectory(dataPath);
        Engine.Reset(Path.GetFullPath(dataPath), seed);
        // Engine's output, scene building and load notices all run through this player, so scene
        // loads show up in the same deduplicated stream.
        Engine.Output = Print;
        Engine.BuildScene = Scenes.Build;
        Engine.SceneLoaded = name => Print("scene " + name + " loaded");
        Engine.ResourceKinds["Audio/"] = typeof(AudioClip);
    }

    // The first scene, which holds FileManager and its scripts.
    public void Start()
    {
        // Flushing here writes any pending repeat count before the first command runs.
        Engine.LoadLevel("SplashScene");
        Frame();
        Flush();
    }

    // Runs one command; false once the player should stop.
    public bool Run(string line)
    {
        List<string> words = Split(line);
        // Blank lines, and lines whose first word starts with #, are skipped without stepping a
        // frame.
        if (words.Count == 0 || words[0].StartsWith("#")) return true;
        // A missing word surfaces as ArgumentOutOfRangeException from the list, which is an
        // ArgumentException, and a bad number as FormatException. Both print "? message" and the
        // script goes on; any other exception leaves Run. The finally flush also ends a repeat
        // run, so an identical line from the next command prints afresh.
        try { return Execute(words); }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Print("? " + e.Message);
            return true;
        }
        finally { Flush(); }
    }

    private bool Execute(List<string> w)
    {
        switch (w[0])
        {
            case "load":
                // Before the game scene loads, the level already stored in swapType on FileManager
                // is checked. A level past 15 without premium stops the load with an error.
                if (w[1] == "MainGameScene") CheckFreeLevel(GameObject.Find("FileManager").GetComponent<swapType>().levelNumber);
                Engine.LoadLevel(w[1]);
                break;
            // Seconds become frames at 0.02 s each, rounded: "wait 1" steps 50 frames, "wait 0.1"
            // steps 5.
            case "wait": Frames((int)Math.Round(Number(w[1]) / 0.02)); break;
            case "frames": Frames(int.Parse(w[1])); break;
            case "click":
                Point(w[1]);
                // The optional third word is the button, 0 when absent. Press and release each get
                // their own frame.
                int button = w.Count > 2 ? int.Parse(w[2]) : 0;
                Engine.Press(pointerPosition, button);
                Frame();
                Engine.Release(pointerPosition, button);
                Frame();
                break;
            // The finger lands and stays a frame on the object before it moves on.
            case "press": Point(w[1]); Engine.Press(pointerPosition); Frame(); Frame(); break;
            // Only puts the pointer on the object and steps a frame; nothing is pressed.
            case "over": Point(w[1]); Frame(); break;
            // Releases wherever the pointer is now, which after a move is away from the object.
            case "release": Engine.Release(pointerPosition); Frame(); break;
            case "move":
                // Relative and cumulative: after "press X", two "move 10 0" commands leave the
                // pointer at (420, 240).
                pointerPosition += new Vector3(Number(w[1]), Number(w[2]), 0);
                Engine.Move(pointerPosition);
                Frame();
                break;
            case "swipe":
                Point(w[1]);
                Engine.Press(pointerPosition);
                Frame();
                // Unlike move, the end point is an offset from Centre, not from the last position:
                // "swipe X 50 0" releases at (450, 240) after one held frame.
                pointerPosition = Centre + new Vector3(Number(w[2]), Number(w[3]), 0);
                Engine.Release(pointerPosition);
                Frame();
                break;
            case "touch":
                // The phase name is matched without regard to case, so "began" works. The position
                // is in absolute screen pixels and ignores the pointer; the finger defaults to 0,
                // and tapCount is always 1.
                TouchPhase phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[3], true);
                Engine.SetTouch(new Touch { position = new Vector2(Number(w[1]), Number(w[2])), phase = phase, fingerId = w.Count > 4 ? int.Parse(w[4]) : 0, tapCount = 1 });
                Frame();
                break;
            // Absolute screen coordinates, independent of the pointer.
            case "gui": Engine.ClickGui(new Vector2(Number(w[1]), Number(w[2]))); Frame(); break;
            case "send":
                GameObject target = Object(w[1]);
                // No frame is stepped. A fourth word is passed as the message's string argument.
                if (w.Count > 3) target.SendMessage(w[2], w[3]); else target.SendMessage(w[2]);
                break;
            case "show": Print(Describe(Object(w[1]), true)); break;
            case "list":
                // A case-sensitive substring match on the name, over active objects only.
                foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy && o.name.Contains(w[1])))
                    Print(Describe(go, false));
                break;
            case "get": Print(w[2] + " = " + Format(Field(w[1], w[2], out object owner).GetValue(owner))); break;
            case "set":
                // The second word is "Component.field". The value text is converted to the field's
                // type with the invariant culture, so "0.5" and "true" parse the same on every
                // machine.
                FieldInfo field = Field(w[1], w[2], out object holder);
                if (field.Name == "isPremium") throw new ArgumentException("isPremium is set by the premium purchase alone");
                if (field.Name == "levelNumber") CheckFreeLevel(int.Parse(w[3]));
                field.SetValue(holder, Convert.ChangeType(w[3], field.FieldType, CultureInfo.InvariantCulture));
                break;
            case "prefs":
                // Ordinal key order keeps the listing the same from run to run.
                foreach (KeyValuePair<string, object> pref in Engine.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal))
                    Print(pref.Key + " = " + Format(pref.Value));
                break;
            // Run returns this false, and the reading loop stops.
            case "quit": return false;
            default: Print("? unknown command " + w[0]); break;
        }
        return true;
    }

    public void Frames(int count)
    {
        for (int f = 0; f < count; f++) Frame();
    }

    private void Frame()
    {
        Engine.Step();
        // Draw entries starting with "texture" are left out of the comparison. The rest is printed
        // only when it differs from the previous frame's.
        string gui = string.Join(" | ", Engine.Drawn.Where(d => !d.StartsWith("texture")));
        if (gui != lastGui) Print("gui: " + gui);
        lastGui = gui;
        // Compared by reference with the last frame's skybox, so each change prints once.
        if (RenderSettings.skybox != lastSky) Print("sky: " + RenderSettings.skybox);
        lastSky = RenderSettings.skybox;
    }

    // The free game ends after 15 levels; only the premium purchase, which billing never grants,
    // opens the rest.
    private static void CheckFreeLevel(int level)
    {
        // With isPremium false, level 15 passes and level 16 throws. FileManager must already
        // exist, which Start's SplashScene load provides.
        if (level > 15 && !GameObject.Find("FileManager").GetComponent<sceneManager>().isPremium)
            throw new ArgumentException("level " + level + " is past the free game's 15 levels; only the premium purchase opens it");
    }

    private void Point(string name)
    {
        // "-" clears the target. Either way, the position returns to Centre.
        Engine.Pointer = name == "-" ? null : Object(name);
        pointerPosition = Centre;
    }

    // The active object of that name, else an inactive one, as the scene holds it.
    private static GameObject Object(string name)
    {
        // Names must match exactly; when several objects share a name, the first one found is
        // used.
        GameObject go = GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name);
        if (go == null) throw new ArgumentException("no object " + name);
        return go;
    }

    private static FieldInfo Field(string objectName, string path, out object owner)
    {
        // "mainGame.score" splits into a component type name and a field name. A path without a
        // dot fails on parts[1] with IndexOutOfRangeException, which is reported as "? ...". Any
        // parts beyond the second are ignored.
        string[] parts = path.Split('.');
        // The component is chosen by its type's short name; the first match on the object wins.
        owner = Engine.ComponentsOf(Object(objectName)).FirstOrDefault(c => c.GetType().Name == parts[0]);
        if (owner == null) throw new ArgumentException("no " + parts[0] + " on " + objectName);
        // Private fields can be reached as well as public ones.
        FieldInfo field = owner.GetType().GetField(parts[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (field == null) throw new ArgumentException("no field " + path);
        return field;
    }

    /// <summary>
    /// The short form, used by list, gives name, position, text and texture. The full form, used by
    /// show, adds the active state, the scale when not 1, the rotation when not 0 and each playing
    /// animation state.
    /// </summary>
    private static string Describe(GameObject go, bool full)
    {
        string text = go.name + " " + go.transform.position;
        if (full) text += go.activeInHierarchy ? " active" : " inactive";
        Vector3 scale = go.transform.localScale;
        if (full && (scale.x != 1 || scale.y != 1 || scale.z != 1))
            text += string.Format(CultureInfo.InvariantCulture, " scale ({0:0.00}, {1:0.00}, {2:0.00})", scale.x, scale.y, scale.z);
        Vector3 turn = go.transform.eulerAngles;
        if (full && (turn.x != 0 || turn.y != 0 || turn.z != 0)) text += " rotation " + turn;
        TextMesh mesh = Engine.ComponentsOf(go).OfType<TextMesh>().FirstOrDefault();
        if (mesh != null) text += " text \"" + mesh.text + "\"";
        Texture picture = Engine.ComponentsOf(go).OfType<Renderer>().FirstOrDefault()?.material.mainTexture;
        // A texture with an empty name shows as its size alone, for example "texture 64x64".
        if (picture != null) text += " texture " + (picture.name == "" ? "" : picture.name + " ") + picture.width + "x" + picture.height;
        Animation animation = Engine.ComponentsOf(go).OfType<Animation>().FirstOrDefault();
        if (full && animation != null)
            foreach (AnimationState state in animation)
                if (state.enabled) text += " playing " + state.name;
        return text;
    }

    private static string Format(object value)
    {
        // Rows are joined by " / " and cells by commas: {{1,2},{3,4}} prints "1,2 / 3,4".
        if (value is int[,] grid)
            return string.Join(" / ", Enumerable.Range(0, grid.GetLength(0)).Select(i => string.Join(",", Enumerable.Range(0, grid.GetLength(1)).Select(j => grid[i, j]))));
        if (value is UnityEngine.Object asset) return asset.name;
        // Strings are enumerable too, so they are excluded here and printed whole. Other
        // collections format each item recursively.
        if (value is IEnumerable items && !(value is string))
            return string.Join(",", items.Cast<object>().Select(Format));
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Invariant culture, so a dot is always the decimal separator.
    /// </summary>
    private static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    private static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        int at = 0;
        while (at < line.Length)
        {
            // Words are separated by whitespace. A double quote groups a word containing spaces
            // and has no escape.
            if (char.IsWhiteSpace(line[at])) { at++; continue; }
            int end;
            if (line[at] == '"')
            {
                end = line.IndexOf('"', at + 1);
                // For example, send Obj "a b" yields send, Obj and "a b". Without a closing quote,
                // the word runs to the line's end, and "" gives an empty word.
                if (end < 0) end = line.Length;
                words.Add(line.Substring(at + 1, end - at - 1));
                at = end + 1;
            }
            else
            {
                end = at;
                while (end < line.Length && !char.IsWhiteSpace(line[end])) end++;
                words.Add(line.Substring(at, end - at));
                at = end;
            }
        }
        return words;
    }

    // Lines repeated one after another are printed once, with their count.
    private void Print(string line)
    {
        // A line equal to the last one only increases the count.
        if (line == lastLine) { repeats++; return; }
        Flush();
        output.WriteLine(line);
        lastLine = line;
    }

    private void Flush()
    {
        // Three identical lines print as the line, then "  (2 more times)". Clearing lastLine
        // makes the next line print even if it is the same.
        if (repeats > 0) output.WriteLine("  (" + repeats + " more times)");
        repeats = 0;
        lastLine = null;
    }
}
