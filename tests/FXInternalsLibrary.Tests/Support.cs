using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

// The tests share the library's static state, as MT4's calls do: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static unsafe class Support
{
    /// <summary>A C string as MT4 passes it.</summary>
    public static sbyte* S(String text)
    {
        return (sbyte*)Marshal.StringToHGlobalAnsi(text);
    }

    public static String NewFolder()
    {
        String folder = Path.Combine(Path.GetTempPath(), "fxi-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>Runs the action and returns what the library wrote to its debug output meanwhile.</summary>
    public static String DebugOutput(Action action)
    {
        StringWriter text = new StringWriter();
        TextWriterTraceListener listener = new TextWriterTraceListener(text);
        Debug.Listeners.Add(listener);
        try {
            action();
        } finally {
            Debug.Listeners.Remove(listener);
        }
        return text.ToString();
    }
}
