// Stand-in for the operator's REST server that the app talks to: the endpoints the app calls
// (see elbeNia/src/EoRestController.cs). Handlers run under the server's single lock.
using System.Globalization;

namespace ChargeHost;

public sealed partial class Server
{
    static Reply Ok(object? body = null) => new(200, body);
    static Reply Fail(int status, string message) => new(status, new { message });

    void MapRoutes()
    {
        Map("POST", "api/token", false, Token);
        Map("POST", "api/register", false, Register);
        Map("POST", "api/resend", false, Resend);
        Map("POST", "api/forgot", false, Forgot);
        Map("GET", "api/currencies", false, _ => Ok(data.currencies));
        Map("GET", "verify/*", false, Verify);
        Map("GET", "reset/*", false, Reset);

        Map("GET", "api/user", true, c => Ok(UserWire(c.User!)));
        Map("PUT", "api/user/region", true, c => SetUser(c, "region", (u, v) => u.region = v));
        Map("PUT", "api/user/notifications", true, Notifications);
        Map("PUT", "api/user/tc", true, c => SetUser(c, "version", (u, v) => u.agreedTC = v));
        Map("PUT", "api/user/pp", true, c => SetUser(c, "version", (u, v) => u.agreedPP = v));

        Map("GET", "api/session", true, c => Active(c.User!) is Session s ? Ok(s.ToWire()) : Fail(404, "No active session"));
        Map("POST", "api/session", true, StartSession);
        Map("POST", "api/session/stop", true, c => Pause(c.User!, true));
        Map("POST", "api/session/resume", true, c => Pause(c.User!, false));
        Map("POST", "api/session/unlock", true, Unlock);
        Map("GET", "api/history", true, History);

        Map("GET", "api/qr/*", true, Qr);
        Map("GET", "api/sites", true, Search);
        Map("GET", "api/sites/*", true, c => SiteById(c.Args[0]) is Site s ? Ok(s) : Fail(404, "Unknown site"));
        Map("GET", "api/sites/*/chargers", true, SiteChargers);
        Map("GET", "api/chargers/*", true, c => data.chargers.FirstOrDefault(x => x.UID == c.Args[0]) is Charger ch ? Ok(ChargerWire(ch)) : Fail(404, "Unknown charger"));

        Map("GET", "api/paymethods", true, c => Ok(c.User!.cards.Select(CardWire).ToList()));
        Map("POST", "api/paymethods", true, AddCard);
        Map("PUT", "api/paymethods", true, EditCard);
        Map("GET", "api/stripekey/*", true, StripeKey);
    }

    User? FindUser(string? email) =>
        email == null ? null : data.users.FirstOrDefault(u => string.Equals(u.email, email.Trim(), StringComparison.OrdinalIgnoreCase));

    Site? SiteById(string? cpid) => data.sites.FirstOrDefault(s => s.cpid == cpid);

    Session? Active(User user)
    {
        Session? s = sessions.FirstOrDefault(x => x.User == user);
        s?.Accrue(Now());
        return s;
    }

    object UserWire(User u) => new
    {
        u.firstName, u.lastName, Email = u.email, u.host, u.ufoc, u.seshEnd, u.payment, u.offers, u.pushUpdated,
        data.latestTC, u.agreedTC, data.latestPP, u.agreedPP, u.demo,
    };

    static object ChargerWire(Charger c) => new { c.UID, c.ULoc, c.MaxA, c.SerialNo, c.StatID };

    object CardWire(Card c) => new
    {
        c.expire,
        c.description,
        c.stid,
        region = data.accounts.FirstOrDefault(a => a.stid.ToString(CultureInfo.InvariantCulture) == c.stid)?.region ?? "",
    };

    Reply Token(Call c)
    {
        User? u = FindUser(c.Str("email"));
        string? password = c.Str("password");
        if (u == null || password == null || u.password != password) return Fail(401, "Wrong email or password");
        if (!u.verified) return Fail(403, "Account not verified");
        string token = NewCode(24);
        tokens[token] = u;
        return Ok(new { token });
    }

    void MailVerification(User u)
    {
        string code = NewCode();
        verifyCodes[code] = u;
        Say($"MAIL to {u.email}: Verify your account: {BaseAddress}verify/{code}");
    }

    Reply Register(Call c)
    {
        string email = c.Str("email")?.Trim() ?? "", password = c.Str("password") ?? "";
        if (!email.Contains('@')) return Fail(400, "Please enter a valid email address");
        if (FindUser(email) != null) return Fail(400, "An account with this email address already exists");
        if (password.Length == 0) return Fail(400, "Please enter a password");
        if (password != c.Str("confirmPassword")) return Fail(400, "The passwords do not match");
        var u = new User
        {
            email = email,
            password = password,
            firstName = c.Str("firstName") ?? "",
            lastName = c.Str("lastName") ?? "",
            agreedTC = data.latestTC,
            agreedPP = data.latestPP,
        };
        data.users.Add(u);
        MailVerification(u);
        return Ok();
    }

    Reply Resend(Call c)
    {
        User? u = FindUser(c.Str("email"));
        if (u == null || u.verified) return Fail(404, "No unverified account with this email address");
        MailVerification(u);
        return Ok();
    }

    Reply Forgot(Call c)
    {
        User? u = FindUser(c.Str("email"));
        if (u == null) return Fail(404, "No account with this email address");
        string code = NewCode();
        resetCodes[code] = u;
        Say($"MAIL to {u.email}: Reset your password: {BaseAddress}reset/{code}?password=NEW");
        return Ok();
    }

    Reply Verify(Call c)
    {
        if (!verifyCodes.TryGetValue(c.Args[0], out User? u)) return new Reply(404, "Unknown verification link");
        u.verified = true;
        Say($"Account {u.email} verified");
        return Ok("Account verified");
    }

    Reply Reset(Call c)
    {
        if (!resetCodes.TryGetValue(c.Args[0], out User? u)) return new Reply(404, "Unknown reset link");
        string? password = c.Query["password"];
        if (string.IsNullOrEmpty(password)) return new Reply(400, "Add ?password=NEW to the link");
        u.password = password;
        resetCodes.Remove(c.Args[0]);
        Say($"Password of {u.email} changed");
        return Ok("Password changed");
    }

    static Reply SetUser(Call c, string field, Action<User, string> set)
    {
        string? value = c.Str(field);
        if (value == null) return Fail(400, field + " missing");
        set(c.User!, value);
        return Ok();
    }

    Reply Notifications(Call c)
    {
        string? sesh = c.Str("seshEnd"), pay = c.Str("payment"), offers = c.Str("offers");
        if (sesh == null || pay == null || offers == null) return Fail(400, "seshEnd, payment and offers required");
        User u = c.User!;
        (u.seshEnd, u.payment, u.offers, u.pushUpdated) = (sesh, pay, offers, "1");
        return Ok();
    }

    Reply StartSession(Call c)
    {
        int? uid = c.Int("uid");
        string? options = c.Str("options");
        int value = c.Int("value") ?? 0;
        if (uid == null || options == null || options.Length != 5 || options.Any(ch => ch is not ('0' or '1')))
        {
            return Fail(400, "uid and a 5 character options string required");
        }
        Charger? ch = data.chargers.FirstOrDefault(x => x.UID == uid.Value.ToString(CultureInfo.InvariantCulture));
        Site? site = SiteById(ch?.cpid);
        if (ch == null || site == null) return Fail(404, "Unknown charger");
        if (ch.StatID != "201") return Fail(409, $"Charger {ch.SerialNo} is not ready (status {ch.StatID})");
        if (Active(c.User!) != null) return Fail(409, "You already have an active session");
        double now = Now();
        long start = (long)now;
        var s = new Session
        {
            Id = nextSessionId++,
            User = c.User!,
            Charger = ch,
            Site = site,
            Options = options,
            PiTime = start,
            UATime = options[1] == '1' && value > 0 ? start + value : 0,
            UATP = options[2] == '1' && value > 0 ? value : 0,
            UATC = options[3] == '1' && value > 0 ? value : 0,
            Last = now,
        };
        sessions.Add(s);
        ch.StatID = "202";
        Say($"Session {s.Id} started by {s.User.email} on {ch.SerialNo} with options {options}, value {value}");
        return Ok();
    }

    Reply Pause(User user, bool pause)
    {
        Session? s = Active(user);
        if (s == null || s.Paused == pause) return Fail(409, s == null ? "No active session" : pause ? "Already paused" : "Not paused");
        s.Paused = pause;
        Say($"Session {s.Id} {(pause ? "paused" : "resumed")}");
        return Ok();
    }

    Reply Unlock(Call c)
    {
        Session? s = Active(c.User!);
        if (s == null) return Fail(409, "No active session");
        s.Unlocked = true;
        Say($"Cable unlocked on {s.Charger.SerialNo}");
        return Ok();
    }

    Reply History(Call c) => Ok(c.User!.history.OrderByDescending(h => h.PiTime).Select(h => new
    {
        PiTime = Session.S(h.PiTime),
        PiTimeLoc = DateTimeOffset.FromUnixTimeSeconds(h.PiTime).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
        h.Location,
        ESKWH = Session.S(h.ESKWH),
    }).ToList());

    Reply Qr(Call c)
    {
        Charger? ch = data.chargers.FirstOrDefault(x => string.Equals(x.SerialNo, c.Args[0].Trim(), StringComparison.OrdinalIgnoreCase));
        return SiteById(ch?.cpid) is Site s && int.TryParse(s.cpid, out int cpid) ? Ok(new { cpid }) : Fail(404, "Unknown charger serial");
    }

    Reply Search(Call c)
    {
        string text = c.Query["search"]?.Trim() ?? "";
        return Ok(data.sites
            .Where(s => (s.location ?? "").Contains(text, StringComparison.OrdinalIgnoreCase) || (s.town ?? "").Contains(text, StringComparison.OrdinalIgnoreCase))
            .Select(s => new { s.cpid, s.location, s.town, s.notes, s.statID, s.lat, s.longi, s.appPayOpts, s.payR1, s.payR2 })
            .ToList());
    }

    Reply SiteChargers(Call c) =>
        SiteById(c.Args[0]) is Site s ? Ok(data.chargers.Where(x => x.cpid == s.cpid).Select(ChargerWire).ToList()) : Fail(404, "Unknown site");

    Card CardFromBody(Call c)
    {
        string stid = c.Str("stid") is { Length: > 0 } id ? id : data.defaultStid.ToString(CultureInfo.InvariantCulture);
        return new Card
        {
            name = c.Str("name") ?? "", token = c.Str("token") ?? "", expire = c.Str("expire") ?? "",
            dateAdded = c.Str("dateAdded") ?? "", isPrimary = c.Str("isPrimary") ?? "0",
            description = c.Str("description") ?? "", stid = stid,
        };
    }

    Reply AddCard(Call c)
    {
        Card card = CardFromBody(c);
        if (card.token.Length == 0) return Fail(400, "Card token missing");
        foreach (Card other in c.User!.cards) other.isPrimary = "0";
        card.isPrimary = "1";
        c.User.cards.Insert(0, card);
        Say($"Card '{card.description}' added for {c.User.email} (stid {card.stid})");
        return Ok();
    }

    Reply EditCard(Call c)
    {
        Card card = CardFromBody(c);
        List<Card> cards = c.User!.cards;
        int i = cards.FindIndex(x => x.stid == card.stid);
        if (i < 0) return Fail(404, "No card for this payment account");
        if (card.token.Length == 0) card.token = cards[i].token;
        card.isPrimary = cards[i].isPrimary;
        cards[i] = card;
        Say($"Card '{card.description}' replaced for {c.User.email} (stid {card.stid})");
        return Ok();
    }

    Reply StripeKey(Call c)
    {
        if (!int.TryParse(c.Args[0], out int stid)) return Fail(404, "Unknown payment account");
        if (stid == 0) stid = data.defaultStid;
        Account? a = data.accounts.FirstOrDefault(x => x.stid == stid);
        return a == null ? Fail(404, "Unknown payment account") : Ok(new { a.stid, a.pKey });
    }
}
