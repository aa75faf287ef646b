// Stand-in for the HTTP quote service that fxi_GetQuote and fxi_GetCurrencyQuote ask
// (quotes.xml?s=SYMBOL&f=sl1, and s=SYMBOL=X for a currency pair). The library reaches it as its
// HTTP proxy (http_proxy=http://127.0.0.1:PORT), so the library's URLs stay as they are.
// It answers "SYMBOL",price from a quotes file of SYMBOL,price lines, read at each request;
// a symbol that the file lacks gets "SYMBOL",N/A.
//   QuoteServer PORT QUOTESFILE
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

static class QuoteServer
{
    static String Answer(String requestLine, String quotesFile)
    {
        Match query = Regex.Match(requestLine, "[?&]s=([^& ]*)");
        String symbol = Uri.UnescapeDataString(query.Groups[1].Value);
        String key = symbol.EndsWith("=X") ? symbol.Substring(0, symbol.Length - 2) : symbol;
        String price = File.ReadAllLines(quotesFile).Select(l => l.Split(','))
            .Where(f => f.Length == 2 && f[0].Trim() == key).Select(f => f[1].Trim()).FirstOrDefault();
        return "\"" + symbol + "\"," + (price ?? "N/A") + "\r\n";
    }

    static void Main(String[] args)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("Quote server at http://127.0.0.1:" + args[0] + "/ serving " + args[1]);
        while (true) {
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream()) {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                String requestLine = reader.ReadLine() ?? "";
                while (!String.IsNullOrEmpty(reader.ReadLine())) {
                }
                byte[] body = Encoding.ASCII.GetBytes(Answer(requestLine, args[1]));
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length +
                                                      "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
                Console.WriteLine(requestLine + " -> " + Encoding.ASCII.GetString(body).Trim());
            }
        }
    }
}
