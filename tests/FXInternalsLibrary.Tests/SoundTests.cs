using System;
using System.IO;
using System.Linq;
using System.Threading;
using AlraRa;
using Xunit;
using static Support;

public unsafe class SoundTests
{
    [Fact]
    public void PlaysTheSoundFileWhenSoundIsOnAndLogsAMissingOne()
    {
        // ALSA's default device writes the samples it plays into a file, through a config in HOME.
        String home = NewFolder();
        String played = Path.Combine(home, "played.raw");
        File.WriteAllText(Path.Combine(home, ".asoundrc"),
            "pcm.!default { type file slave.pcm \"null\" file \"" + played + "\" format \"raw\" }\n");
        String realHome = Environment.GetEnvironmentVariable("HOME");
        Environment.SetEnvironmentVariable("HOME", home);

        // The library plays from experts/dlls under the host's folder: the test's sound is reached from there.
        String wav = Path.Combine(home, "alert.wav");
        WriteWav(wav, 12000);
        int depth = System.Windows.Forms.Application.StartupPath.Split('/').Count(s => s.Length > 0) + 2;
        String relative = String.Concat(Enumerable.Repeat("../", depth)) + wav.TrimStart('/');

        Module1.fxi_SetPlaySound(0);
        Module1.fxi_PlaySound(S(relative));
        Thread.Sleep(1000);
        Assert.False(File.Exists(played));

        Module1.fxi_SetPlaySound(1);
        Module1.fxi_PlaySound(S(relative));
        // ALSA writes the samples out as they play; the last buffer waits for the device to close.
        for (int i = 0; i < 50 && !(File.Exists(played) && new FileInfo(played).Length > 0); i++) {
            Thread.Sleep(100);
        }
        Thread.Sleep(2000);
        GC.Collect();
        GC.WaitForPendingFinalizers();
        Environment.SetEnvironmentVariable("HOME", realHome);
        Assert.Equal(24000, new FileInfo(played).Length);

        // A missing file is reported in the debug output, on the caller's thread.
        Assert.Contains("System Message: Could not find", DebugOutput(() => Module1.fxi_PlaySound(S("missing.wav"))));
    }

    // Mono, 16-bit PCM at 8 kHz.
    static void WriteWav(String file, int samples)
    {
        using (BinaryWriter w = new BinaryWriter(File.Create(file))) {
            w.Write("RIFF".ToCharArray()); w.Write(36 + samples * 2); w.Write("WAVEfmt ".ToCharArray());
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(samples * 2);
            for (int i = 0; i < samples; i++) {
                w.Write((short)(8000 * Math.Sin(i * 2 * Math.PI * 440 / 8000)));
            }
        }
    }
}
