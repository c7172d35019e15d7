// Stand-in for the operator's REST server that the app talks to: a charging session as the server
// meters it (energy at the charger's power, limits by time, kWh or cost, and a tariff estimate).
using System.Globalization;

namespace ChargeHost;

public sealed class Session
{
    public const double Volts = 230, WattSecondsPerKWh = 3_600_000;

    public int Id { get; init; }
    public required User User { get; init; }
    public required Charger Charger { get; init; }
    public required Site Site { get; init; }
    public required string Options { get; init; }
    public long PiTime { get; set; }
    public long UATime { get; set; }
    public int UATP { get; init; }
    public int UATC { get; init; }
    public int Stat { get; set; } = 2;
    public bool Paused { get; set; }
    public bool Unlocked { get; set; }
    public double Energy { get; private set; }
    public double Charged { get; private set; }
    public double Last { get; set; }

    public double Watts => Num(Charger.MaxA) * Volts;

    public void Accrue(double now)
    {
        double end = UATime > 0 ? Math.Min(now, UATime) : now;
        if (Stat == 2 && !Paused)
        {
            for (double t = Last; t < end && Stat == 2;)
            {
                double step = Math.Min(1, end - t);
                Energy += Watts * step;
                Charged += step;
                t += step;
                if (UATP > 0 && Energy >= UATP * WattSecondsPerKWh)
                {
                    Energy = UATP * WattSecondsPerKWh;
                    Stat = 6;
                }
                else if (UATC > 0 && RawCost() >= UATC)
                {
                    Stat = 6;
                }
            }
            if (Stat == 2 && UATime > 0 && now >= UATime)
            {
                Stat = 6;
            }
        }
        Last = now;
    }

    public double RawCost()
    {
        double minutes = Charged / 60, r1 = Num(Site.payR1), r3 = Num(Site.payR3), r4 = Num(Site.payR4);
        double unit = Num(Site.tUnit) is > 0 and var u ? u : 3600;
        double time = r4 > 0
            ? Math.Min(minutes, r4) * r1 / 60 + Math.Max(0, minutes - r4) * r3 / 60
            : r1 * Charged / unit;
        return Num(Site.payKWH) * Energy / WattSecondsPerKWh + time;
    }

    public long Cost() => (long)Math.Round(Math.Max(RawCost(), Num(Site.minPay)));

    public object ToWire() => new
    {
        UID = Charger.UID, PiTime = S(PiTime), PiRate = "0", UAUID = S(Id), UATime = S(UATime), UARate = "0",
        USStat = S(Stat), UAPayR = "0", UATP = S(UATP), UATC = S(UATC), UAPeak = "0",
        ChargingTime = S((long)Charged), ESCost = S(Cost()), ESKWH = S((long)Energy),
        PaymetnOpts = Options, IsPaused = Paused ? "1" : "0",
    };

    public Finished ToHistory() => new(PiTime, Site.location ?? "", (long)Energy);

    public static double Num(string? text) =>
        double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : 0;

    public static string S(long value) => value.ToString(CultureInfo.InvariantCulture);
}
