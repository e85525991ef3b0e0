// A new start of the program inside the test run: the game's statics back to their first values, an
// empty world and save folder, the scenes registered.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Fresh
{
    public static string SaveDir;

    public static void Start()
    {
        Host.Reset();
        foreach (Type t in typeof(Title).Assembly.GetTypes())
        {
            // Types whose statics are all read-only keep them: those never change in a run.
            FieldInfo[] changing = Array.FindAll(t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), f => !f.IsLiteral && !f.IsInitOnly);
            if (t.IsGenericTypeDefinition || changing.Length == 0) continue;
            foreach (FieldInfo f in changing) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
        }
        SaveDir = Path.Combine(Path.GetTempPath(), "hide-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("HIDE_PERSISTENT_DATA_PATH", SaveDir);
        Environment.SetEnvironmentVariable("HIDE_TEMPORARY_CACHE_PATH", Path.Combine(SaveDir, "cache"));
        Scenes.Register();
    }
}
