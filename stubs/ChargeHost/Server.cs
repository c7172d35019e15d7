// Stand-in for the operator's REST server that the app talks to: the HTTP listener, request routing
// and logging, and the operator actions (plug, unplug, advance) that happen at the charger.
using System.Collections.Specialized;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace ChargeHost;

public sealed record Reply(int Status, object? Body = null);

public sealed class Call
{
    public User? User { get; init; }
    public required string[] Args { get; init; }
    public required NameValueCollection Query { get; init; }
    public JsonElement Body { get; init; }

    public string? Str(string name)
    {
        if (Body.ValueKind != JsonValueKind.Object) return null;
        if (!Body.TryGetProperty(name, out JsonElement v))
        {
            v = Body.EnumerateObject().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)).Value;
        }
        return v.ValueKind switch
        {
            JsonValueKind.String => v.GetString(),
            JsonValueKind.Number or JsonValueKind.True or JsonValueKind.False => v.GetRawText(),
            _ => null,
        };
    }

    public int? Int(string name) => int.TryParse(Str(name), out int v) ? v : null;
}

public sealed partial class Server
{
    delegate Reply Handler(Call call);
    sealed record Route(string Method, string[] Pattern, bool Auth, Handler Run);

    static readonly JsonSerializerOptions Wire = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    readonly object gate = new();
    readonly TextWriter console;
    readonly Seed data;
    readonly List<Route> routes = new();
    readonly List<Session> sessions = new();
    readonly Dictionary<string, User> tokens = new();
    readonly Dictionary<string, User> verifyCodes = new();
    readonly Dictionary<string, User> resetCodes = new();
    int nextSessionId = 5001;
    HttpListener? listener;

    public Server(string dataFile, TextWriter console)
    {
        this.console = TextWriter.Synchronized(console);
        data = Seed.Load(dataFile);
        MapRoutes();
    }

    public int Port { get; private set; }
    public string BaseAddress => $"http://127.0.0.1:{Port}/";

    public void Start(int port)
    {
        if (listener != null) throw new InvalidOperationException("ChargeHost is already listening");
        Port = port;
        var l = new HttpListener();
        l.Prefixes.Add(BaseAddress);
        l.Start();
        listener = l;
        new Thread(() => Accept(l)) { IsBackground = true, Name = "ChargeHost accept" }.Start();
    }

    public void Stop()
    {
        HttpListener? l = Interlocked.Exchange(ref listener, null);
        if (l == null) return;
        l.Stop();
        l.Close();
    }

    public bool Plug(string serial)
    {
        lock (gate)
        {
            Charger? c = data.chargers.FirstOrDefault(x => x.SerialNo == serial);
            if (c == null || c.StatID != "200")
            {
                Say(c == null ? $"No charger {serial}" : $"Cannot plug {serial}: status {c.StatID}");
                return false;
            }
            c.StatID = "201";
            Say($"EV plugged into {serial}");
            return true;
        }
    }

    public bool Unplug(string serial)
    {
        lock (gate)
        {
            Charger? c = data.chargers.FirstOrDefault(x => x.SerialNo == serial);
            if (c == null)
            {
                Say($"No charger {serial}");
                return false;
            }
            foreach (Session s in sessions.Where(s => s.Charger == c).ToList())
            {
                s.Accrue(Now());
                s.User.history.Insert(0, s.ToHistory());
                sessions.Remove(s);
                Say($"Session {s.Id} of {s.User.email} ended: {s.Energy / Session.WattSecondsPerKWh:0.00} kWh");
            }
            if (c.StatID is "201" or "202") c.StatID = "200";
            Say($"EV unplugged from {serial}, status {c.StatID}");
            return true;
        }
    }

    public void Advance(int minutes)
    {
        lock (gate)
        {
            double now = Now();
            long shift = minutes * 60L;
            foreach (Session s in sessions)
            {
                s.Accrue(now);
                s.PiTime -= shift;
                if (s.UATime > 0) s.UATime -= shift;
                s.Last -= shift;
                s.Accrue(now);
            }
            Say($"Advanced {minutes} minutes ({sessions.Count} session(s))");
        }
    }

    static double Now() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0;

    static string NewCode(int bytes = 12) => Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant();

    void Say(string line)
    {
        console.WriteLine(line);
        console.Flush();
    }

    void Map(string method, string pattern, bool auth, Handler run) => routes.Add(new Route(method, pattern.Split('/'), auth, run));

    void Accept(HttpListener l)
    {
        while (l.IsListening)
        {
            HttpListenerContext ctx;
            try
            {
                ctx = l.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
        }
    }

    void Handle(HttpListenerContext ctx)
    {
        HttpListenerRequest req = ctx.Request;
        string path = req.Url!.AbsolutePath.Trim('/');
        Reply reply;
        try
        {
            reply = Dispatch(req, path);
        }
        catch (Exception e)
        {
            reply = new Reply(500, new { message = e.Message });
        }
        Say($"{req.HttpMethod} {path} {reply.Status}");
        try
        {
            HttpListenerResponse res = ctx.Response;
            res.StatusCode = reply.Status;
            byte[] bytes = reply.Body switch
            {
                null => Array.Empty<byte>(),
                string text => Encoding.UTF8.GetBytes(text),
                object o => JsonSerializer.SerializeToUtf8Bytes(o, Wire),
            };
            res.ContentType = reply.Body is string ? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
            res.ContentLength64 = bytes.Length;
            res.OutputStream.Write(bytes);
            res.Close();
        }
        catch (Exception)
        {
            ctx.Response.Abort();
        }
    }

    Reply Dispatch(HttpListenerRequest req, string path)
    {
        string[] parts = path.Split('/').Select(Uri.UnescapeDataString).ToArray();
        var matches = routes.Where(r => r.Pattern.Length == parts.Length
            && r.Pattern.Zip(parts).All(p => p.First == "*" || p.First == p.Second)).ToList();
        if (matches.Count == 0) return new Reply(404, new { message = "Not found" });
        Route? route = matches.FirstOrDefault(r => r.Method == req.HttpMethod);
        if (route == null) return new Reply(405, new { message = "Method not allowed" });

        JsonElement body = default;
        using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
        {
            string text = reader.ReadToEnd();
            if (!string.IsNullOrWhiteSpace(text))
            {
                try
                {
                    using JsonDocument doc = JsonDocument.Parse(text);
                    body = doc.RootElement.Clone();
                }
                catch (JsonException)
                {
                    return new Reply(400, new { message = "Body is not JSON" });
                }
            }
        }

        lock (gate)
        {
            User? user = null;
            string? auth = req.Headers["Authorization"];
            if (auth != null && auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                tokens.TryGetValue(auth[7..].Trim(), out user);
            }
            if (route.Auth && user == null) return new Reply(401, new { message = "Sign in required" });
            string[] args = route.Pattern.Zip(parts).Where(p => p.First == "*").Select(p => p.Second).ToArray();
            return route.Run(new Call { User = user, Args = args, Query = req.QueryString, Body = body });
        }
    }
}
