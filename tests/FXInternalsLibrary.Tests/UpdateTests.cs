/*
 * For each test, a temporary folder is served by pyftpdlib over FTP on a free loopback port, with
 * one user account. The folder holds two directories named as versions and one plain file with a
 * version-like name. The tests check the update handler's directory listing, the exported update
 * check, and a failed login.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AlraRa;
using Xunit;
using static Support;

// An FTP update server, Debian's python3-pyftpdlib on this machine, with version directories.
public unsafe class UpdateTests : IDisposable
{
    readonly Process server;
    readonly String url;

    public UpdateTests()
    {
        String folder = NewFolder();
        Directory.CreateDirectory(Path.Combine(folder, "1.0.0.0"));
        Directory.CreateDirectory(Path.Combine(folder, "2.0.5.0"));
        // A plain file with a version name must not be listed, which shows that only directories
        // count as versions.
        File.WriteAllText(Path.Combine(folder, "9.9.9.9"), "a file, not a version directory");

        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
            "-m pyftpdlib -i 127.0.0.1 -p " + port + " -d " + folder + " -u fxi -P secret") { UseShellExecute = false, RedirectStandardError = true });
        url = "ftp://127.0.0.1:" + port + "/";
        // Tries to connect up to 50 times, 100 ms apart, so no test starts before the server
        // accepts connections.
        for (int i = 0; i < 50; i++) {
            try { new TcpClient("127.0.0.1", port).Close(); break; } catch (SocketException) { Thread.Sleep(100); }
        }
    }

    public void Dispose()
    {
        server.Kill();
        server.WaitForExit();
    }

    [Fact]
    public void ListsTheVersionDirectories()
    {
        fxiUpdateHandler updater = new fxiUpdateHandler();
        updater.getFTPDirectories(url, "fxi", "secret");
        // Only the two directories are listed, in this order.
        Assert.Equal(new object[] { "1.0.0.0", "2.0.5.0" }, updater.versionDirectories.ToArray());
    }

    [Fact]
    public void NoNewerVersion()
    {
        // Against these versions the exported check returns 0.
        Assert.Equal(0, Module1.fxiCheckForUpdate(S(url), S("fxi"), S("secret")));
    }

    [Fact]
    public void AWrongPasswordListsNothing()
    {
        fxiUpdateHandler updater = new fxiUpdateHandler();
        updater.getFTPDirectories(url, "fxi", "wrong");
        // A rejected login leaves the list empty instead of throwing.
        Assert.Empty(updater.versionDirectories);
    }
}
