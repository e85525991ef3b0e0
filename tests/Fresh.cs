// A new start of the program inside the test run: the game's statics back to the values they had when
// the tests were loaded, an empty world and save folder, the scenes registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Fresh
{
    public static string SaveDir;
    static readonly List<(FieldInfo field, object value)> first = new List<(FieldInfo, object)>();

    [ModuleInitializer]
    internal static void Remember()
    {
        foreach (Type t in typeof(Title).Assembly.GetTypes())
            if (!t.IsGenericTypeDefinition)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) first.Add((f, Copy(f.GetValue(null), new Dictionary<object, object>(ReferenceEqualityComparer.Instance))));
    }

    public static void Start()
    {
        Host.Reset();
        foreach (var (field, value) in first) field.SetValue(null, Copy(value, new Dictionary<object, object>(ReferenceEqualityComparer.Instance)));
        SaveDir = Path.Combine(Path.GetTempPath(), "hide-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("HIDE_PERSISTENT_DATA_PATH", SaveDir);
        Environment.SetEnvironmentVariable("HIDE_TEMPORARY_CACHE_PATH", Path.Combine(SaveDir, "cache"));
        Scenes.Register();
    }

    // A deep copy, field by field, so no start shares a list or a record with another.
    static object Copy(object o, Dictionary<object, object> done)
    {
        if (o == null || o is string || o.GetType().IsPrimitive || o.GetType().IsEnum || o is Delegate) return o;
        if (done.TryGetValue(o, out object seen)) return seen;
        Type t = o.GetType();
        if (o is Array a)
        {
            Array copy = (Array)a.Clone();
            done[o] = copy;
            if (!t.GetElementType().IsPrimitive)
                for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), done), i);
            return copy;
        }
        object made = RuntimeHelpers.GetUninitializedObject(t);
        done[o] = made;
        for (Type b = t; b != null; b = b.BaseType)
            foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                f.SetValue(made, Copy(f.GetValue(o), done));
        return made;
    }
}
