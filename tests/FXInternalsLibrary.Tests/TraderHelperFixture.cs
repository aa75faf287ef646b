using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;
using static Support;

/// <summary>
/// The Trader Helper stand-in, running beside the library, with the library's channel open to it.
/// What its window shows is read from its output; what a user clicks is written to its command file.
/// </summary>
public unsafe class TraderHelperFixture : IDisposable
{
    public static readonly String Program = Path.Combine(Path.GetDirectoryName(typeof(Module1).Assembly.Location), "Trader Helper.exe");
    readonly Process process;
    readonly String commands = Path.Combine(NewFolder(), "commands");
    readonly List<String> output = new List<String>();

    public TraderHelperFixture()
    {
        process = Process.Start(new ProcessStartInfo("mono", "\"" + Program + "\" " + commands) { UseShellExecute = false, RedirectStandardOutput = true });
        process.OutputDataReceived += (sender, line) => { lock (output) output.Add(line.Data); };
        process.BeginOutputReadLine();
        Shows("listening");
        Module1.fxiInitializeLibrary();
        int error;
        Assert.Equal("No Error", Marshal.PtrToStringAnsi((IntPtr)Module1.fxi_CreateClient(&error)));
    }

    /// <summary>Waits until the window has shown a line holding the text; returns that line.</summary>
    public String Shows(String text)
    {
        for (int i = 0; i < 100; i++) {
            lock (output) {
                String line = output.FirstOrDefault(l => l != null && l.Contains(text));
                if (line != null) {
                    output.Remove(line);
                    return line;
                }
            }
            Thread.Sleep(100);
        }
        throw new Exception("Trader Helper did not show \"" + text + "\"");
    }

    /// <summary>Clicks in the window.</summary>
    public void Click(String command)
    {
        File.AppendAllText(commands, command + "\n");
        Shows("[THB] " + command);
    }

    public void Dispose()
    {
        int error;
        Module1.fxi_DestroyClient(&error);
        Module1.fxiDeinitializeLibrary();
        process.Kill();
        process.WaitForExit();
    }
}

[CollectionDefinition("TraderHelper")]
public class TraderHelperCollection : ICollectionFixture<TraderHelperFixture> { }
