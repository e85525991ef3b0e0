// Plays the program as a user does: the start command's scenes, typed commands and the printed screen.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public static class Play
{
    public static string Screen;

    public static void Start()
    {
        Fresh.Start();
        Title();
    }

    // The start command's first screen.
    public static void Title()
    {
        Program.Start();
        Screen = Program.Screen();
    }

    public static void Do(string command)
    {
        Assert.Null(Program.Command(command));
        Host.RunSeconds(0.5f);
        Screen = Program.Screen();
    }

    // Taps the first listed thing whose name or label is the given text (the n-th with nth).
    public static void Tap(string text, int nth = 1)
    {
        var found = Regex.Matches(Screen, @"^\[(\d+)\] (\S+)(?: ""([^""]*)"")?", RegexOptions.Multiline)
            .Where(m => m.Groups[2].Value == text || m.Groups[3].Value == text).ToList();
        Assert.True(found.Count >= nth, "nothing to tap named " + text + " in\n" + Screen);
        Do("tap " + found[nth - 1].Groups[1].Value);
    }

    public static bool Shows(string line)
    {
        return Screen.Split('\n').Any(l => l.TrimEnd('\r') == line);
    }

    // The one scene object's component of that type (fails on none or several).
    public static T Find<T>() where T : Component
    {
        return Assert.Single(Host.SceneObjects().Select(o => o.GetComponent<T>()), c => c != null);
    }

    // What the program prints to standard output while it acts (the share sheet, opened URLs).
    public static string Printed(Action act)
    {
        TextWriter was = Console.Out;
        var into = new StringWriter();
        Console.SetOut(into);
        try { act(); } finally { Console.SetOut(was); }
        return into.ToString();
    }
}
