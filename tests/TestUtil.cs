using System;
using System.IO;
using System.Reflection;
using Xunit;

// The jobs read and write relative to the working directory, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Reaches the private members the forms' timers and handlers use, and makes scratch folders.</summary>
static class TestUtil
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static object Call(object o, string name, params object[] args)
    {
        Type t = o as Type ?? o.GetType();
        return t.GetMethod(name, All).Invoke(o is Type ? null : o, args);
    }

    public static T Get<T>(object o, string name)
    {
        Type t = o as Type ?? o.GetType();
        object inst = o is Type ? null : o;
        FieldInfo f = t.GetField(name, All);
        return (T)(f != null ? f.GetValue(inst) : t.GetProperty(name, All).GetValue(inst));
    }

    public static string NewDir(string name)
    {
        string dir = Path.Combine(Path.GetTempPath(), "ci3tests", name + "_" + Guid.NewGuid().ToString("N").Substring(0, 8));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>The shared output folder bin/ at the root, where every program and its data stand.</summary>
    public static string BinDir => Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin"));
}
