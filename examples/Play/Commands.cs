// The typed commands of the example host: each acts on what the loaded scenes show, then runs
// frames of game time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Commands
{
    /// <summary>
    /// Set only by the quit command; Wait checks it before every frame, so once it is true no
    /// further frames run, even inside a long wait.
    /// </summary>
    public static bool quit;

    /// <summary>Runs one command line and returns what it prints.</summary>
    public static string Run(string line)
    {
        // Empty entries are dropped, so repeated spaces never make empty words, and a blank line
        // returns an empty string before anything runs.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        // A missing argument throws IndexOutOfRangeException when words[n] is read, and a bad
        // number throws FormatException when it is parsed; both fall through to the usage line, as
        // does an unknown first word.
        try
        {
            switch (words[0])
            {
                // The optional third word is a zero-based index among buttons with the same name,
                // and int.Parse here uses the current culture.
                case "click": return Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
                case "tap": return Tap(Number(words[1]), Number(words[2]));
                case "drag": return Drag(words[1], Number(words[2]), Number(words[3]));
                // Everything after the field name is joined with single spaces, so a run of spaces
                // inside the text becomes one space.
                case "type": return Type(words[1], string.Join(" ", words.Skip(2)));
                case "wait": return Wait(Number(words[1]));
                case "show": return Show();
                // Any word other than exactly "on" turns the network off.
                case "network": return Network(words[1] == "on");
                case "quit": quit = true; return "";
            }
        }
        catch (IndexOutOfRangeException) { }
        catch (FormatException) { }
        return "Commands: click NAME [N], tap X Y, drag NAME DX DY, type NAME TEXT, wait SECONDS, show, network on|off, quit";
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on every machine locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// If several objects share the name, the one FindObjectsOfType lists first is used; if none
    /// does, the result is null.
    /// </summary>
    static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);

    static string Click(string name, int index)
    {
        // An object whose name is in Scenes.covers blocks every click, whichever button is asked
        // for, and the button lookup is skipped.
        Transform cover = Object.FindObjectsOfType<Transform>().FirstOrDefault(t => Scenes.covers.Contains(t.name));
        if (cover != null)
            return cover.name + " covers the screen";
        // ElementAtOrDefault gives null when there are too few matches: "click btnOk 1" with one
        // btnOk reports "No active button btnOk 1".
        Button button = Object.FindObjectsOfType<Button>().Where(b => b.name == name).ElementAtOrDefault(index);
        if (button == null)
            return "No active button " + name + (index > 0 ? " " + index : "");
        if (!button.interactable)
            return name + " is not interactable";
        // Listeners are invoked directly, without any pointer event, and one frame then runs so
        // that scripts react to the click.
        button.onClick.Invoke();
        return Wait(0);
    }

    static string Tap(float x, float y)
    {
        var point = new Vector2(x, y);
        // A press and a release at the same point are handed to Input together, and then a single
        // frame runs for the scripts that read touches.
        Input.SetTouches(new Touch { position = point, phase = TouchPhase.Began }, new Touch { position = point, phase = TouchPhase.Ended });
        return Wait(0);
    }

    static string Drag(string name, float dx, float dy)
    {
        ScrollRect scroll = Find<ScrollRect>(name);
        if (scroll == null)
            return "No active scroll " + name;
        // The content is moved directly by the given offset; nothing here limits it to the
        // content's bounds.
        scroll.content.anchoredPosition += new Vector2(dx, dy);
        // Only components on the scroll's own object are told that the drag ended. ScrollSnapRect
        // is one of them, so it snaps: with a page height of 200, "drag scrollSnapRect 0 430"
        // gives offset 2.15, which rounds to page 2.
        foreach (IEndDragHandler handler in Object.FindObjectsOfType<Component>().Where(c => c.gameObject == scroll.gameObject).OfType<IEndDragHandler>())
            handler.OnEndDrag(new PointerEventData());
        return Wait(0);
    }

    static string Type(string name, string text)
    {
        InputField field = Find<InputField>(name);
        if (field == null)
            return "No active input " + name;
        // The text is set directly, with no typing events, and the next frame lets scripts read
        // it.
        field.text = text;
        return Wait(0);
    }

    static string Network(bool on)
    {
        Application.internetReachability = on ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        return Wait(0);
    }

    /// <summary>Runs frames for that much game time, and always at least one.</summary>
    public static string Wait(float seconds)
    {
        // The frame count is rounded and never less than one: 0.5 s gives 30 frames, 0.01 s gives
        // round(0.6) = 1, and 0 gives 1.
        int frames = Math.Max(1, (int)Math.Round(seconds / Time.FrameTime));
        for (int i = 0; i < frames && !quit; i++)
            Engine.RunFrame();
        return "";
    }

    /// <summary>What the player sees: texts, inputs, buttons, pictures, colliders and open panels.</summary>
    public static string Show()
    {
        var lines = new List<string> { "Scene: " + SceneManager.GetActiveScene().name };
        // Only root transforms start a walk; Describe reaches every other object through its
        // parent.
        foreach (Transform t in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
            Describe(t, 0, lines);
        return string.Join("\n", lines);
    }

    static void Describe(Transform t, int depth, List<string> lines)
    {
        var parts = new List<string>();
        // Panel status is matched by name, so every object named like a registered panel is tagged
        // "panel".
        if (Scenes.panels.Contains(t.name))
            parts.Add("panel");
        if (t.GetComponent<Text>() is Text text)
            parts.Add("\"" + text.text + "\"");
        if (t.GetComponent<InputField>() is InputField input)
            parts.Add("input \"" + input.text + "\"");
        if (t.GetComponent<Button>() is Button button)
            parts.Add(button.interactable ? "button" : "button (not interactable)");
        // A disabled Image is left out entirely, like the ranking item's hidden highlight.
        if (t.GetComponent<Image>() is Image image && image.enabled)
        {
            if (image.sprite != null)
                parts.Add("image " + image.sprite.name);
            // Colour is reported only when it differs from white, for example the finish panel's
            // difficulty images at half alpha.
            if (image.color != Color.white)
                parts.Add("colour " + image.color);
        }
        // The collider is reported with its world position, cut down to x and y.
        if (t.GetComponent<Collider2D>() is Collider2D collider && collider.enabled)
            parts.Add("collider at " + (Vector2)t.position);
        // An object with nothing to report prints no line and adds no indentation, so its children
        // appear at the parent's depth.
        if (parts.Count > 0)
            lines.Add(new string(' ', depth * 2) + t.name + ": " + string.Join(", ", parts));
        // A child whose own active flag is off is skipped along with its whole subtree.
        foreach (Transform child in t)
            if (child.gameObject.activeSelf)
                Describe(child, depth + (parts.Count > 0 ? 1 : 0), lines);
    }
}
