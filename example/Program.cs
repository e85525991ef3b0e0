// The host's part of the start (what Unity's player does on a phone): it loads "Title", runs frames,
// prints the screen and turns typed commands into taps.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Holds the numbered things from the last Screen call. Command's "tap N" and "type N" index
    /// into it, so N always refers to what was last printed.
    /// </summary>
    static List<GameObject> listing = new List<GameObject>();

    public static void Main()
    {
        Scenes.Register();
        Start();
        Console.Write(Screen());
        string line;
        // The loop ends at end of input or on "quit". After each command, half a second of frames
        // runs before the screen is printed again, so a tap's effects can show.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string reply = Command(line.Trim());
            if (reply != null) Console.WriteLine(reply);
            Host.RunSeconds(0.5f);
            Console.Write(Screen());
        }
    }

    // Loads the title and runs frames until its loads are done and its buttons show.
    public static void Start()
    {
        SceneManager.LoadNow("Title");
        // The do-while runs at least one frame. It keeps running frames until an object named
        // "スタート" exists.
        do Host.Frame(); while (GameObject.Find("スタート") == null);
        Host.RunSeconds(0.5f);
    }

    // Runs one command; returns what is refused, or null.
    public static string Command(string line)
    {
        // The limit of three parts keeps the text of "type" whole. For example, "type 2 hello
        // world" splits into "type", "2" and "hello world".
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return null;
        int n;
        float seconds;
        switch (parts[0])
        {
            case "wait":
                // The invariant culture makes "0.5" parse the same way in any locale. A missing or
                // bad number falls through to the usage message.
                if (parts.Length < 2 || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) goto default;
                Host.RunSeconds(seconds);
                return null;
            case "tap":
                // N counts from 1, so "tap 0" is refused, and so is any N above the count of
                // listed things.
                if (parts.Length < 2 || !int.TryParse(parts[1], out n) || n < 1 || n > listing.Count) return "no such thing";
                return Tap(listing[n - 1]);
            case "type":
                if (parts.Length < 2 || !int.TryParse(parts[1], out n) || n < 1 || n > listing.Count) return "no such thing";
                InputField field = listing[n - 1].GetComponent<InputField>();
                if (field == null) return "not an input field";
                // "type 3" with no text sets the field to empty.
                field.text = parts.Length > 2 ? parts[2] : "";
                return null;
            default:
                return "commands: tap N, type N TEXT, wait S, quit";
        }
    }

    // A tap as the phone delivers it: a button's onClick, or the map's event trigger.
    public static string Tap(GameObject o)
    {
        if (o == null || !o.activeInHierarchy) return "not on the screen";
        Button button = o.GetComponent<Button>();
        Call_OnTouch touch = o.GetComponent<Call_OnTouch>();
        try
        {
            // An interactable button takes precedence. A button that is off, but has Call_OnTouch,
            // is handled as a map touch.
            if (button != null && button.interactable) button.onClick.Invoke();
            else if (touch != null) touch.CallOnTouch();
            else return "refused: not tappable now";
        }
        catch (Exception e)
        {
            // A listener's exception is written to standard error, and the tap still counts as
            // accepted (null).
            Console.Error.WriteLine(e);
        }
        return null;
    }

    // The scene's name, the active texts and the numbered tappable things.
    public static string Screen()
    {
        var sb = new System.Text.StringBuilder();
        sb.AppendLine("== " + SceneManager.CurrentScene + " ==");
        // The list is rebuilt here, so numbers can change from one screen to the next.
        listing.Clear();
        foreach (GameObject o in Host.SceneObjects())
        {
            if (!o.activeInHierarchy) continue;
            Text text = o.GetComponent<Text>();
            // Text objects named "ラベル" are skipped here because their text is printed beside their
            // button in the numbered list.
            if (text != null && !string.IsNullOrEmpty(text.text) && o.name != "ラベル") sb.AppendLine(o.name + ": " + text.text);
            if (o.GetComponent<Button>() != null || o.GetComponent<InputField>() != null || o.GetComponent<Call_OnTouch>() != null)
                listing.Add(o);
        }
        for (int i = 0; i < listing.Count; i++)
        {
            GameObject o = listing[i];
            string label = o.name;
            Text text = Label(o.transform);
            if (text != null && !string.IsNullOrEmpty(text.text)) label += " \"" + text.text + "\"";
            else if (Picture(o.transform) != null) label += " <" + Picture(o.transform).name + ">";
            // Map points show their x and z only.
            if (o.GetComponent<Call_OnTouch>() != null) label += " at (" + o.transform.position.x + "," + o.transform.position.z + ")";
            Button button = o.GetComponent<Button>();
            if (button != null && !button.interactable) label += " (off)";
            sb.AppendLine("[" + (i + 1) + "] " + label);
        }
        return sb.ToString();
    }

    // What a button without a label shows: the picture on it or on a child.
    static Sprite Picture(Transform t)
    {
        // The object's own Image comes first, then direct children in order. The first one that
        // has a sprite wins.
        Image image = t.GetComponent<Image>();
        if (image != null && image.sprite != null) return image.sprite;
        foreach (Transform child in t)
        {
            image = child.GetComponent<Image>();
            if (image != null && image.sprite != null) return image.sprite;
        }
        return null;
    }

    /// <summary>
    /// This returns the first active Text among direct children, even one whose text is empty. In
    /// that case, Screen falls back to the picture.
    /// </summary>
    static Text Label(Transform t)
    {
        foreach (Transform child in t)
        {
            Text text = child.GetComponent<Text>();
            if (text != null && child.gameObject.activeInHierarchy) return text;
        }
        return null;
    }
}
