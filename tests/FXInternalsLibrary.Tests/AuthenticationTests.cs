/*
 * Exercises the library's licence check. xUnit builds a new instance for each test, so the
 * constructor and Dispose wrap every test in one initialization and one deinitialization. Run
 * calls fxiRunAuthentication on a given terminal folder, with fixed account details and the
 * library's own path.
 */
using System;
using System.IO;
using AlraRa;
using Xunit;
using static Support;

public unsafe class AuthenticationTests : IDisposable
{
    const String Guid = "aa3b7d7f-eefa-4317-a4c7-46b4b79e1db2";

    public AuthenticationTests()
    {
        Module1.fxiInitializeLibrary();
    }

    public void Dispose()
    {
        Module1.fxiDeinitializeLibrary();
    }

    static bool Run(String terminal)
    {
        String library = typeof(Module1).Assembly.Location;
        return Module1.fxiRunAuthentication(S(terminal), S("Demo Broker"), S("Alice"), 12345, S(library), S("1.0"), S(Guid),
                                            S(library), 1, 1700000000, 1000.5);
    }

    [Fact]
    public void TheLicenceDatabaseRefusesAPasswordFile()
    {
        String terminal = NewFolder();
        String dlls = Path.Combine(terminal, "experts", "dlls");
        Directory.CreateDirectory(dlls);
        // Copying the assembly that holds fxiUserPass into experts/dlls under this name, then
        // running FXIPasswordCreator.Main on user, password and folder, leaves a password file
        // that authentication reads back, as "Decrypted: alice" shows; the licence is still
        // refused.
        File.Copy(typeof(fxiUserPass).Assembly.Location, Path.Combine(dlls, "FXIPasswordCreator.exe"));
        FXIPasswordCreator.Main(new[] { "alice", "s3cret", dlls });

        bool licensed = true;
        String log = DebugOutput(() => licensed = Run(terminal));

        Assert.False(licensed);
        Assert.Contains("Decrypted: alice", log);
        Assert.Contains("Indicator CRC32:", log);
        Assert.Contains("Update License Table From Database ERROR: -1", log);
        Assert.False(FXILibrary.fxiLicense.isLicenseLoaded);
        Assert.False(Module1.fxiCheckAuthentication(S(Guid)));
    }

    [Fact]
    public void NoPasswordFile()
    {
        Assert.False(Run(NewFolder()));
        Assert.Equal("No password.txt file", FXILibrary.fxiLastErrorMessage);
    }
}
