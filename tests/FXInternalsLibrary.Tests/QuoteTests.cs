/*
 * Each test starts a QuoteServer process on a free loopback port with a two-symbol quotes file and
 * makes it the process-wide default web proxy, so the library's quote lookups are answered by it.
 * Dispose puts the earlier proxy back and stops the server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;
using static Support;

// The quote service's stand-in, reached as the HTTP proxy.
public unsafe class QuoteTests : IDisposable
{
    readonly Process server;
    /// <summary>
    /// Read when the field is initialised, before the constructor replaces the default proxy, so
    /// Dispose can restore it.
    /// </summary>
    readonly IWebProxy proxy = WebRequest.DefaultWebProxy;

    public QuoteTests()
    {
        String quotes = Path.Combine(NewFolder(), "quotes.txt");
        File.WriteAllText(quotes, "EURUSD,1.1734\nMSFT,412.50\n");
        // Binding port 0 makes the OS choose an unused port; stopping the listener frees it for
        // the server to bind.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        String program = Path.Combine(Path.GetDirectoryName(typeof(Module1).Assembly.Location), "QuoteServer.exe");
        server = Process.Start(new ProcessStartInfo("mono", "\"" + program + "\" " + port + " " + quotes) { UseShellExecute = false, RedirectStandardOutput = true });
        // Blocks until the server writes its first line, so no test sends a request before that.
        server.StandardOutput.ReadLine();
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
    }

    public void Dispose()
    {
        WebRequest.DefaultWebProxy = proxy;
        server.Kill();
        server.WaitForExit();
    }

    [Fact]
    public void QuoteOfASymbol()
    {
        Assert.Equal(412.5, Module1.fxi_GetQuote(S("MSFT")));
    }

    [Fact]
    public void QuoteOfACurrencyPair()
    {
        Assert.Equal(1.1734, Module1.fxi_GetCurrencyQuote(S("EURUSD")));
    }

    [Fact]
    public void AnUnknownSymbolIsZero()
    {
        // An unknown symbol gives 0 rather than an error, for both kinds of quote.
        Assert.Equal(0, Module1.fxi_GetQuote(S("NOPE")));
        Assert.Equal(0, Module1.fxi_GetCurrencyQuote(S("XXXYYY")));
    }
}
