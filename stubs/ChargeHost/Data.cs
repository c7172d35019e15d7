// Stand-in for the operator's REST server that the app talks to: the records it keeps, read from
// data.json at every start and then held in memory only. Wire names match the app's models.
using System.Text.Json;

namespace ChargeHost;

public sealed class Seed
{
    public string latestTC { get; set; } = "1";
    public string latestPP { get; set; } = "1";
    public int defaultStid { get; set; } = 1;
    public Dictionary<string, string> currencies { get; set; } = new();
    public List<Account> accounts { get; set; } = new();
    public List<User> users { get; set; } = new();
    public List<Site> sites { get; set; } = new();
    public List<Charger> chargers { get; set; } = new();
    public List<Mini> minis { get; set; } = new();

    public static Seed Load(string file) =>
        JsonSerializer.Deserialize<Seed>(File.ReadAllText(file), new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip })
        ?? throw new InvalidDataException("empty data file " + file);
}

public sealed record Account(int stid, string region, string pKey);

public sealed class User
{
    public string email { get; set; } = "";
    public string password { get; set; } = "";
    public string firstName { get; set; } = "";
    public string lastName { get; set; } = "";
    public bool verified { get; set; }
    public string host { get; set; } = "";
    public string ufoc { get; set; } = "0";
    public string seshEnd { get; set; } = "0";
    public string payment { get; set; } = "0";
    public string offers { get; set; } = "0";
    public string pushUpdated { get; set; } = "0";
    public string agreedTC { get; set; } = "0";
    public string agreedPP { get; set; } = "0";
    public int demo { get; set; }
    public string region { get; set; } = "";
    public List<Card> cards { get; set; } = new();
    public List<Finished> history { get; set; } = new();
}

public sealed class Card
{
    public string name { get; set; } = "";
    public string token { get; set; } = "";
    public string expire { get; set; } = "";
    public string dateAdded { get; set; } = "";
    public string isPrimary { get; set; } = "0";
    public string description { get; set; } = "";
    public string stid { get; set; } = "";
}

public sealed record Finished(long PiTime, string Location, long ESKWH);

public sealed record Site(
    string? cpid, string? location, string? town, string? notes, string? statID, string? lat, string? longi,
    string? appPayOpts, string? payR1, string? payR2, string? payR3, string? payR4, string? payR5, string? payKWH,
    string? minPay, string? tUnit, string? tUnitMax, string? curID, string? stid, string? hid, string? host);

public sealed class Charger
{
    public string cpid { get; set; } = "";
    public string UID { get; set; } = "";
    public string ULoc { get; set; } = "";
    public string MaxA { get; set; } = "";
    public string SerialNo { get; set; } = "";
    public string StatID { get; set; } = "";
}

public sealed record Mini(string SerialNo, string model, string owner);
