// Stand-in for the game's statistics server (the SOAP web service src/ActivityWebService.cs calls).
// Usage: ActivityServer.exe [port=8090] [logFile=$ACTIVITY_SERVER_LOG or activity-server.log]
// POST (SOAP 1.1): GetServerTime answers the local clock "yyyy-MM-dd HH:mm:ss"; RegisterDevice, DeRegisterDevice,
// RegisterPurchase and RegisterGamePlay append one line (operation and parameters) to the log and answer true.
// Any GET answers 200 (the game's connectivity probe).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

/// <summary>
/// A background thread accepts requests and hands each one to the thread pool. Writes to the log
/// file are serialized with a lock, so lines from concurrent requests do not interleave. Any other
/// SOAP operation, or a body with none, gets a 500 fault that names it. ClockOffset and the log
/// path are static, so they apply to every listener started in the process.
/// </summary>
public static class ActivityServer
{
    /// The server's clock is the machine's plus this offset (a test sets it to put the device clock ahead or behind).
    public static TimeSpan ClockOffset;

    const string Ns = "http://activity.example/";
    static readonly string[] Recorded = { "RegisterDevice", "DeRegisterDevice", "RegisterPurchase", "RegisterGamePlay" };
    static readonly object LogLock = new object();
    static string logPath;

    static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 8090;
        Start(port, args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("ACTIVITY_SERVER_LOG") ?? "activity-server.log");
        Console.WriteLine("ActivityServer listening on http://127.0.0.1:" + port + "/, log " + logPath);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    /// Records to this file from now on.
    public static void LogTo(string logFile) { logPath = Path.GetFullPath(logFile); }

    /// Starts answering on 127.0.0.1:port in the background, recording to logFile; Stop() on the result ends it.
    public static HttpListener Start(int port, string logFile)
    {
        LogTo(logFile);
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Handle(HttpListenerContext ctx)
    {
        try
        {
            if (ctx.Request.HttpMethod != "POST") { Reply(ctx, 200, "text/plain", "OK"); return; }
            var doc = new XmlDocument();
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) doc.LoadXml(reader.ReadToEnd());
            XmlElement envelope = doc.DocumentElement;
            XmlElement body = envelope?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Body");
            XmlElement op = body?.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            string soapNs = envelope?.NamespaceURI ?? "http://schemas.xmlsoap.org/soap/envelope/";
            string result;
            if (op != null && op.LocalName == "GetServerTime")
                result = (DateTime.Now + ClockOffset).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            else if (op != null && Array.IndexOf(Recorded, op.LocalName) >= 0)
            {
                string line = op.LocalName + " " + string.Join(" ",
                    op.ChildNodes.OfType<XmlElement>().Select(p => p.LocalName + "=" + p.InnerText));
                lock (LogLock)
                {
                    File.AppendAllText(logPath, line + Environment.NewLine);
                    Console.WriteLine(line);
                }
                result = "true";
            }
            else
            {
                string name = op?.LocalName ?? "(none)";
                Reply(ctx, 500, "text/xml; charset=utf-8", Envelope(soapNs,
                    "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>Unknown operation " + SecurityElement.Escape(name) + "</faultstring></soap:Fault>"));
                return;
            }
            string n = op.LocalName;
            Reply(ctx, 200, "text/xml; charset=utf-8", Envelope(soapNs,
                "<" + n + "Response xmlns=\"" + Ns + "\"><" + n + "Result>" + result + "</" + n + "Result></" + n + "Response>"));
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            try { Reply(ctx, 500, "text/plain", e.Message); } catch { }
        }
    }

    static string Envelope(string soapNs, string inner) =>
        "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + soapNs
        + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>"
        + inner + "</soap:Body></soap:Envelope>";

    static void Reply(HttpListenerContext ctx, int status, string type, string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = type;
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        ctx.Response.Close();
    }
}
