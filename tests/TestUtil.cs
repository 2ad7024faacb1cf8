using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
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

/// <summary>
/// A private CUPS server (Debian cups-daemon) with one queue, CI3, for the whole test run, started as
/// the tests load and stopped when their process ends. Mono reads the printers once a process, and every window
/// with a print dialog (the check printer's preview, the final report) reads them: one server that
/// lives as long as the process gives all of them the same printer.
/// </summary>
static class TestPrinter
{
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Start()
    {
        string dir = TestUtil.NewDir("cups");
        Directory.CreateDirectory(Path.Combine(dir, "run"));
        string sock = Path.Combine(dir, "cups.sock");
        File.WriteAllText(Path.Combine(dir, "cupsd.conf"), $"Listen {sock}\n");
        File.WriteAllText(Path.Combine(dir, "cups-files.conf"), $"ServerRoot {dir}\nStateDir {dir}/run\nCacheDir {dir}/run\nRequestRoot {dir}/run\nTempDir {dir}/run\nErrorLog {dir}/error_log\n");
        File.WriteAllText(Path.Combine(dir, "printers.conf"), "<DefaultPrinter CI3>\nDeviceURI file:///dev/null\nState Idle\nAccepting Yes\n</DefaultPrinter>\n");
        // A shell keeps it while this process lives (the test host ends without ProcessExit).
        Process.Start(new ProcessStartInfo("/bin/sh", $"-c \"/usr/sbin/cupsd -f -c {dir}/cupsd.conf -s {dir}/cups-files.conf & " +
            $"while kill -0 {Process.GetCurrentProcess().Id} 2>/dev/null; do sleep 1; done; kill $!\"") { UseShellExecute = false, RedirectStandardError = true });
        Environment.SetEnvironmentVariable("CUPS_SERVER", sock);
        for (int i = 0; i < 100 && !File.Exists(sock); i++) Thread.Sleep(100);
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>The compiler's module-initializer mark, which .NET Framework 4.8 lacks.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}
