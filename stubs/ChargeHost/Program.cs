// Stand-in for the operator's REST server that the app talks to: console host. Serves on
// http://127.0.0.1:PORT/ and takes operator commands on stdin (plug, unplug, advance, quit).
namespace ChargeHost;

public static class Program
{
    public static int Main(string[] args)
    {
        int port = args.Length > 0 && int.TryParse(args[0], out int p) ? p : 5080;
        var server = new Server(Path.Combine(AppContext.BaseDirectory, "data.json"), Console.Out);
        server.Start(port);
        Console.WriteLine($"ChargeHost listening on {server.BaseAddress}");
        Console.WriteLine("Commands: plug SERIAL | unplug SERIAL | advance MINUTES | quit");
        string? line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            switch (words.Length > 0 ? words[0].ToLowerInvariant() : "")
            {
                case "":
                    break;
                case "quit" or "exit":
                    server.Stop();
                    return 0;
                case "plug" when words.Length == 2:
                    server.Plug(words[1]);
                    break;
                case "unplug" when words.Length == 2:
                    server.Unplug(words[1]);
                    break;
                case "advance" when words.Length == 2 && int.TryParse(words[1], out int minutes):
                    server.Advance(minutes);
                    break;
                default:
                    Console.WriteLine("Commands: plug SERIAL | unplug SERIAL | advance MINUTES | quit");
                    break;
            }
        }
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
