/*
 * Tests library-wide behaviour: initialization counting, the application folder and the file
 * CRC-32 helper.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using AlraRa;
using Xunit;
using static Support;

public unsafe class LibraryTests
{
    [Fact]
    public void InitializeAndDeinitializeCount()
    {
        // Initialization is counted: the second call keeps the same licence object, and the
        // licence is released only when the count drops back to 0.
        Assert.Equal(0, Module1.fxiInitializeLibrary());
        fxiLicenseFile license = FXILibrary.fxiLicense;
        Assert.Equal(0, Module1.fxiInitializeLibrary());
        Assert.Equal(2, FXILibrary.LibraryLoaded);
        Assert.Same(license, FXILibrary.fxiLicense);

        Module1.fxiDeinitializeLibrary();
        Assert.Equal(1, FXILibrary.LibraryLoaded);
        Assert.NotNull(FXILibrary.fxiLicense);
        Module1.fxiDeinitializeLibrary();
        Assert.Equal(0, FXILibrary.LibraryLoaded);
        Assert.Null(FXILibrary.fxiLicense);
    }

    [Fact]
    public void AppDirectoryIsTheLibrarysFolder()
    {
        String folder = Path.GetDirectoryName(typeof(Module1).Assembly.Location);
        Assert.Equal(folder, Marshal.PtrToStringAnsi((IntPtr)Module1.fxiGetAppDirectory()));
    }

    [Fact]
    public void FileCRCIsTheCRC32OfTheFile()
    {
        // The text 123456789 is the standard CRC-32 check input, whose checksum is 0xCBF43926. A
        // missing file answers false and resets crc to 0.
        String file = Path.Combine(NewFolder(), "check.txt");
        File.WriteAllText(file, "123456789");
        uint crc = 0;
        fxiFileCRC32 crc32 = new fxiFileCRC32();
        Assert.True(crc32.FileCRC(file, ref crc));
        Assert.Equal(0xCBF43926u, crc);
        Assert.False(crc32.FileCRC(file + ".missing", ref crc));
        Assert.Equal(0u, crc);
    }
}
