/*
 * Drives the app end to end through AppRun, one test per user job: each test opens a fresh run,
 * acts through SignIn, Type and Do commands such as tap, scan, pick, wait and push, and asserts on
 * the screen text those calls return. The screen text is a dump in which forms appear as "==
 * FormName ==", popups as "== popup Name ==", buttons in angle brackets with a "(disabled)" mark,
 * and fields as bracketed label and value pairs. Mail from the server is read back through
 * MailedLink and followed with Fetch. The server's clock, chargers and console are reached through
 * Host, HostConsole and RestartHost. Start relaunches the app over the same run, which is how the
 * tests check what a later start keeps.
 */
using System.IO;
using System.Net.Http;
using Xunit;

namespace elbeNia.Tests
{
    /// <summary>
    /// One test for each job, driven through the phone's screens against the stand-in server.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Follows a link taken from the server's mail and blocks on the result so the test stays
        /// synchronous, disposing the client on return; a failed request surfaces through Result as
        /// an AggregateException and fails the test.
        /// </summary>
        static string Fetch(string link)
        {
            using var client = new HttpClient();
            return client.GetStringAsync(link).Result;
        }

        /// <summary>
        /// Fills the card popup; the boxes follow the description entry in screen order, and a
        /// short number leaves the last boxes untouched.
        /// </summary>
        static void EnterCard(AppRun run, string month, string number = "4242424242424242")
        {
            // Boxes are addressed relative to the name box: first+1 takes the cardholder, first+2
            // to first+5 take four digit groups, then the month, the year 30 and the security
            // code, so a card entered with month 09 expires 09/30.
            int first = run.Number("Enter a memorable name");
            run.Do("type " + first + " Holiday Card", "type " + (first + 1) + " Dana Driver");
            // Integer division sets how many groups are typed: 16 digits fill four boxes, 12
            // digits fill only first+2 to first+4, and a length not divisible by four drops its
            // trailing digits.
            for (int box = 0; box < number.Length / 4; box++)
            {
                run.Do("type " + (first + 2 + box) + " " + number.Substring(box * 4, 4));
            }
            run.Do("type " + (first + 6) + " " + month, "type " + (first + 7) + " 30", "type " + (first + 8) + " 123");
        }

        [Fact]
        public void SignInReachesTheScanPageAndStaysSignedIn()
        {
            using var run = new AppRun();
            Assert.Contains("== FormSignIn ==", run.Screen);
            // Typing only the email leaves Sign In disabled, so the button needs more than that
            // one field.
            Assert.Contains("<Sign In> (disabled)", run.Type("Driver Email", "driver@example.org"));
            // SignIn lands straight on the scan page with the camera already reading.
            Assert.Contains("== FormScanQR ==", run.SignIn("driver@example.org"));
            Assert.Contains("camera: scanning", run.Screen);

            // A later start resumes the saved sign-in.
            Assert.Contains("== FormScanQR ==", run.Start());
        }

        [Fact]
        public void SignInRefusals()
        {
            using var run = new AppRun();
            // A wrong password gives the generic refusal and no resend link, which appears only
            // for the unverified account below.
            Assert.Contains("Error signing in - unknown username and password combination", run.SignIn("driver@example.org", "Wrong123"));
            Assert.DoesNotContain("resend your verification", run.Screen);

            Assert.Contains("Error signing in - please verify your email", run.SignIn("unverified@example.org"));
            Assert.Contains("Tap here to resend your verification email.", run.Screen);

            // An account the app refuses outright leaves the user on the sign-in form rather than
            // half signed in.
            Assert.Contains("This is not a valid Voltaro user account", run.SignIn("host@example.org"));
            Assert.Contains("== FormSignIn ==", run.Screen);
        }

        [Fact]
        public void ExpiredPrimaryCardIsUpdatedAtSignIn()
        {
            using var run = new AppRun();
            // Signing in with an expired primary card asks first whether to update it; Yes opens
            // the card popup.
            Assert.Contains("Your primary payment method has expired", run.SignIn("expired@example.org"));
            Assert.Contains("== popup PopupPaymentInput ==", run.Do("tap Yes"));
            EnterCard(run, "09");
            Assert.Contains("Card Saved", run.Do("tap Confirm"));
            Assert.Contains("== FormScanQR ==", run.Do("tap Ok"));
            // After a relaunch the warning is gone, so the new 09/30 expiry outlived the session
            // that saved it.
            Assert.DoesNotContain("expired", run.Start());
        }

        [Fact]
        public void DemoAccountCannotStartCharging()
        {
            using var run = new AppRun();
            run.SignIn("demo@example.org");
            // Do runs its commands in order and returns the screen after the last one, so the
            // refusal shown here comes at Confirm, not at the scan.
            Assert.Contains("This operation is not available to demo users", run.Do("scan CP100101", "tap Confirm"));
            // Dismissing the refusal returns to the confirm popup instead of starting a session.
            Assert.Contains("== popup PopupConfirmChargeNew ==", run.Do("tap Ok"));
        }

        [Fact]
        public void RegisterWithTermsAndPrivacyThenVerifyAndSignIn()
        {
            using var run = new AppRun();
            // The email typed for sign-in carries over to registration.
            run.Type("Driver Email", "nora@example.org");
            // Register on the sign-in form opens registration with the typed email already in its
            // Email field.
            Assert.Contains("[Email: nora@example.org]", run.Do("tap Register"));
            run.Type("First Name", "Nora");
            run.Type("Last Name", "New");
            run.Type("Password", "Charge123");
            run.Type("Confirm Password", "Charge123");
            // The terms popup comes first and the privacy popup second; both must be accepted
            // before registration completes.
            Assert.Contains("== popup PopupTandC ==", run.Do("tap Register"));
            Assert.Contains("== popup PopupPP ==", run.Do("tap Accept"));
            Assert.Contains("Registration Complete", run.Do("tap Accept"));
            // OK returns to sign-in with the new email filled in.
            Assert.Contains("[Driver Email: nora@example.org]", run.Do("tap OK"));

            // The new account cannot sign in until its email is verified.
            Assert.Contains("please verify your email", run.SignIn("nora@example.org", "Charge123"));
            // Following the mailed link verifies the account, so the same sign-in then succeeds
            // and, with no card on file, asks for payment details over the scan page.
            Assert.Contains("Account verified", Fetch(run.MailedLink()));
            Assert.Contains("No Payment Details", run.SignIn("nora@example.org", "Charge123"));
            Assert.Contains("== FormScanQR ==", run.Screen);
        }

        [Fact]
        public void RegistrationInputChecks()
        {
            using var run = new AppRun();
            run.Do("tap Register");
            run.Type("Email", "driver@example.org");
            run.Type("Password", "abcdefgh");
            // Each Register tap reports one failing check, so fixing the fields one at a time
            // shows the order: first name, last name, upper-case letter, digit, then matching
            // confirmation.
            Assert.Contains("Please enter your first name", run.Do("tap Register"));
            run.Type("First Name", "Dana");
            Assert.Contains("Please enter your last name", run.Do("tap Register"));
            run.Type("Last Name", "Driver");
            Assert.Contains("Password must contain at least one upper-case character", run.Do("tap Register"));
            run.Type("Password", "Abcdefgh");
            Assert.Contains("Password must contain at least one number", run.Do("tap Register"));
            run.Type("Password", "Abcdefg1");
            Assert.Contains("Password and confirm password do not match", run.Do("tap Register"));
            run.Type("Confirm Password", "Abcdefg1");
            // The duplicate email is reported only after both policy popups have been accepted.
            run.Do("tap Register", "tap Accept", "tap Accept");
            Assert.Contains("An account with this email address already exists", run.Screen);

            // A new registration page starts empty, whatever the last one held.
            run.Do("tap Return", "tap Register");
            // Only email and password are typed again, so the first-name error shows that the
            // names from the last page were cleared.
            run.Type("Email", "lee@example.org");
            run.Type("Password", "Abcdefg1");
            Assert.Contains("Please enter your first name", run.Do("tap Register"));

            run.Do("network off");
            // The first name is still empty here, yet the connection error is the one shown, so
            // the network check comes before the field checks.
            Assert.Contains("No internet connection detected", run.Do("tap Register"));
        }

        [Fact]
        public void ResendVerification()
        {
            using var run = new AppRun();
            run.SignIn("unverified@example.org");
            // The resend link is tapped by its full label, and the prompt names the address the
            // mail will go to.
            Assert.Contains("request a new verification email to the address unverified@example.org?", run.Do("tap Tap here to resend your verification email."));
            Assert.Contains("A new verification code has been sent to unverified@example.org.", run.Do("tap Yes"));
            run.Do("tap Ok");
            // Only the sign-in that follows checks that the resent link verified the account; the
            // page it returns is not inspected.
            Fetch(run.MailedLink());
            Assert.Contains("== FormScanQR ==", run.SignIn("unverified@example.org"));
        }

        [Fact]
        public void ResetPassword()
        {
            using var run = new AppRun();
            // Reset Password with an empty email field is refused at once.
            Assert.Contains("Invalid Username", run.Do("tap Reset Password"));
            run.Do("tap Ok");
            run.Type("Driver Email", "driver@example.org");
            Assert.Contains("Would you like to request a password reset email to the address driver@example.org?", run.Do("tap Reset Password"));
            Assert.Contains("An email has been sent to driver@example.org", run.Do("tap Yes"));
            run.Do("tap Ok");
            // The mailed reset link carries the text NEW where the new password goes; replacing it
            // sets that password, after which the default one is refused and the new one signs in.
            Fetch(run.MailedLink().Replace("NEW", "Changed456"));
            Assert.Contains("unknown username and password", run.SignIn("driver@example.org"));
            Assert.Contains("== FormScanQR ==", run.SignIn("driver@example.org", "Changed456"));
        }

        [Fact]
        public void UpdatedTermsAndPrivacyPolicyAcceptedAfterSignIn()
        {
            using var run = new AppRun();
            // This account agreed to older versions, so sign-in opens the updated terms popup
            // first.
            Assert.Contains("== popup PopupTandCUpdate ==", run.SignIn("olddriver@example.org"));

            // A policy that could not load can only be declined, which signs out.
            run.Do("network off");
            // Accepting the terms while offline opens the privacy update with Accept disabled,
            // since the policy could not load.
            Assert.Contains("<Accept> (disabled)", run.Do("tap Accept"));
            Assert.Contains("you must agree to the updated Privacy Policy", run.Do("tap Decline"));
            // Ok after the decline message signs out, so with the network back the account meets
            // the terms popup again at its next sign-in.
            run.Do("tap Ok", "network on");

            Assert.Contains("== popup PopupTandCUpdate ==", run.SignIn("olddriver@example.org"));
            Assert.Contains("== popup PopupPPUpdate ==", run.Do("tap Accept"));
            // With both accepted no popup remains and the camera is reading.
            Assert.DoesNotContain("== popup", run.Do("tap Accept"));
            Assert.Contains("camera: scanning", run.Screen);

            // The server keeps the versions agreed to.
            Assert.DoesNotContain("== popup", run.Start());
        }

        [Fact]
        public void ScanReadyChargerConfirmAndFollowTheSession()
        {
            using var run = new AppRun();
            run.SignIn("driver@example.org");
            // Scanning a ready charger opens the confirm popup showing the hourly price and the
            // minimum payment.
            string popup = run.Do("scan CP100201");
            Assert.Contains("== popup PopupConfirmChargeNew ==", popup);
            Assert.Contains("£1.50", popup);
            Assert.Contains("There is a minimum payment of £1.00", popup);

            // Confirm starts the session; the active form names the site, the charger's status and
            // the charging state.
            string active = run.Do("tap Confirm");
            Assert.Contains("== FormActiveCharging ==", active);
            Assert.Contains("Market Square", active);
            Assert.Contains("CP100201 - In Use", active);
            Assert.Contains("Charging", active);

            // An hour later on the server: energy and the hourly cost have grown.
            run.Host.Advance(60);
            // The app shows the moved server clock only after its next refresh, which the
            // 30-second wait allows; 7.3 is the energy so far and £1.50 the hourly cost.
            string later = run.Do("wait 30");
            Assert.Contains("7.3", later);
            Assert.Contains("£1.50", later);

            // Unplugging the car ends the session; the app goes back to scanning.
            run.Host.Unplug("CP100201");
            // Once the charger reports unplugged, the next refresh leaves the active form for
            // scanning.
            Assert.Contains("== FormScanQR ==", run.Do("wait 30"));
        }

        [Fact]
        public void ScanningChargersThatCannotStart()
        {
            using var run = new AppRun();
            // This account has no card, so sign-in asks for one; No declines, and the charger
            // scanned next cannot start without it.
            Assert.Contains("No Payment Details", run.SignIn("nocard@example.org"));
            run.Do("tap No");
            Assert.Contains("You do not have a valid payment method on record", run.Do("scan CP100601"));
            // Declining again at the scan ends in a refusal rather than the card popup.
            Assert.Contains("Unable to start charging - please add a payment method.", run.Do("tap No"));
            run.Do("tap OK");

            // The camera reads again after each answer.
            Assert.Contains("No Charger Connected", run.Do("scan CP100102"));
            run.Do("tap OK");
            Assert.Contains("Charge Point In Use", run.Do("scan CP100202"));
            run.Do("tap OK");
            // The offline charger is scanned in link form, and the serial inside the link decides
            // the answer.
            Assert.Contains("Charge Point Offline", run.Do("scan https://charge.example/cp/CP100302"));
            run.Do("tap OK");
            // A Mini code is recognised as such and not treated as an invalid charger.
            Assert.Contains("Smarthome Mini found", run.Do("scan SM200001"));
            run.Do("tap OK");
            // A well-formed but unknown serial and plain text both give Invalid Code.
            Assert.Contains("Invalid Code", run.Do("scan CP999999"));
            run.Do("tap OK");
            Assert.Contains("Invalid Code", run.Do("scan hello"));
        }

        [Fact]
        public void ScanWhileOfflineSavesTheCodeForFindOnMap()
        {
            using var run = new AppRun();
            run.SignIn("driver@example.org");
            run.Do("network off");
            // Offline, a scan cannot be checked, so the app offers to keep the code; Yes places it
            // in the Find on Map search field.
            Assert.Contains("Would you like to save the scanned QR Code?", run.Do("scan CP100101"));
            Assert.Contains("[QR code or search location: CP100101]", run.Do("tap Yes"));

            run.Do("network on");
            // Back online, searching the saved code finds its site and lists each charger there
            // with its status.
            string found = run.Do("tap Search");
            Assert.Contains("Harbour Car Park, Bristol: CP100101", found);
            Assert.Contains("CP100102 - Available (No EV)", found);
            string options = run.Do("tap Charge Options");
            Assert.Contains("== FormChargeOptionsNew ==", options);
            Assert.Contains("<Continue>", options);
            // Continue and then Confirm start the session from the options page.
            Assert.Contains("== FormActiveCharging ==", run.Do("tap Continue", "tap Confirm"));
        }

        [Fact]
        public void FindOnMapToATimeLimitedCharge()
        {
            using var run = new AppRun();
            run.SignIn("driver@example.org");
            run.Do("tap Find on Map");
            // An empty search field is refused before any search.
            Assert.Contains("Please add more search text.", run.Do("tap Search"));
            run.Do("tap Close");
            run.Type("QR code or search location", "Nowhere");
            Assert.Contains("No matching charge point or location has been found.", run.Do("tap Search"));
            run.Do("tap Close");
            run.Type("QR code or search location", "leeds");
            // The lower-case text still matches the Leeds site, which is then opened by tapping
            // its label.
            run.Do("tap Search", "tap Market Square, Leeds");
            // Charge Options needs a charger chosen first, and an in-use charger is refused at the
            // same step.
            Assert.Contains("No Charger Selected", run.Do("tap Charge Options"));
            run.Do("tap OK");
            Assert.Contains("Charge Point In Use", run.Do("tap CP100202 - In Use", "tap Charge Options"));
            run.Do("tap OK", "tap CP100201 - Ready to Charge");

            // Minimum payment 1.00 at 1.50 an hour: the shortest limit is 40 minutes.
            string options = run.Do("tap Charge Options");
            Assert.Contains("{}: - (57 items)", options);
            // With the box ticked and the duration picker still at "-", Continue is refused.
            Assert.Contains("Please select a valid charge duration.", run.Do("tap uncheckedCB.png", "tap Continue"));
            run.Do("tap OK");
            // The duration picker has an empty label, so Number("") finds it; 01:30 at £1.50 an
            // hour caps the cost at 1.5 × 1.50 = £2.25.
            Assert.Contains("{}: 01:30", run.Do("pick " + run.Number("") + " 01:30"));
            Assert.Contains("This session will last 01:30 hours and cost up to £2.25", run.Do("tap Continue"));
            string active = run.Do("tap Confirm");
            Assert.Contains("== FormActiveCharging ==", active);
            // The session runs as a time-limited charge, not a plain one.
            Assert.Contains("Charge for specified time", active);
        }

        [Fact]
        public void ChargeOptionsByEnergyCostAndInterval()
        {
            using var run = new AppRun();
            run.SignIn("driver@example.org");
            run.Do("tap Find on Map");
            run.Type("QR code or search location", "CP100601");

            // An hourly site with no minimum payment bills another payment account, for which the
            // driver has no card yet.
            Assert.Contains("You do not have a valid payment method on record for charge points in this region.", run.Do("tap Search", "tap Charge Options"));
            // Yes opens the card popup for that region; month 12 saves a card expiring 12/30.
            run.Do("tap Yes");
            EnterCard(run, "12");
            // Once the card is saved, the options page shows the site's kr 20.00 rate.
            Assert.Contains("kr 20.00", run.Do("tap Confirm", "tap Ok"));
            Assert.DoesNotContain("<Continue> (disabled)", run.Screen);

            // Cancel leaves the options page for the map search, where the next code is typed.
            run.Do("tap Cancel");
            run.Type("QR code or search location", "CP100301");
            string options = run.Do("tap Search", "tap Charge Options");
            // The per-kWh site shows its kr 0.35 rate with Continue enabled.
            Assert.Contains("kr 0.35", options);
            Assert.Contains("<Continue>", options);
            Assert.DoesNotContain("<Continue> (disabled)", options);

            // Box 3 selects a cost limit, so Continue with no amount picked is refused.
            Assert.Contains("Please select a valid charge cost.", run.Do("tap 3", "tap Continue"));
            // Picker 2 sets an energy limit of 5 kWh.
            run.Do("tap OK", "pick 2 5");
            string energy = run.Do("tap Continue");
            Assert.Contains("Until 5 kWh have been delivered, you will be charged", energy);
            // A cost limit of 1.75 at 0.35 per kWh buys 1.75 / 0.35 = 5 kWh, so it is summarised
            // as the same energy.
            run.Do("tap Cancel", "pick 4 1.75");
            Assert.Contains("Until 5 kWh have been delivered", run.Do("tap Continue"));
            run.Do("tap Cancel", "tap Cancel");

            // Interval tariff: 15-minute steps up to the site's four hours, from the 15 minutes that
            // the minimum payment buys.
            run.Type("QR code or search location", "CP100401");
            string interval = run.Do("tap Search", "tap Charge Options");
            Assert.Contains("Per 15 minute interval", interval);
            // 15, 30 and so on up to 240 minutes make 16 choices.
            Assert.Contains("{}: - (16 items)", interval);
            run.Do("pick " + run.Number("") + " 01:00");
            // An hour is four 15-minute intervals, so a cap of £4.00 means £1.00 an interval.
            Assert.Contains("cost up to £4.00", run.Do("tap Continue"));

            // A first hour free, hourly or by interval: no minimum length.
            run.Do("tap Cancel", "tap Cancel");
            run.Type("QR code or search location", "CP100701");
            Assert.Contains("{}: - (60 items)", run.Do("tap Search", "tap Charge Options"));
            run.Do("tap Cancel");
            run.Type("QR code or search location", "CP100801");
            Assert.Contains("{}: - (16 items)", run.Do("tap Search", "tap Charge Options"));
        }

        [Fact]
        public void SessionOptionsPauseResumeAndUnlock()
        {
            using var run = new AppRun();
            run.SignIn("driver@example.org");
            // Scan, Confirm and then Session Options, which opens over the active charging form.
            run.Do("scan CP100101", "tap Confirm", "tap Session Options");
            Assert.Contains("Would you like to pause charging?", run.Do("tap Pause Charge"));
            Assert.Contains("Charging has been paused.", run.Do("tap Yes"));
            // After pausing, the app waits 60 seconds; the 65-second wait passes that, and then
            // Resume is offered and the state reads Paused.
            Assert.Contains("Waiting 60", run.Do("tap OK"));
            string resumable = run.Do("wait 65");
            Assert.Contains("Resume Charge", resumable);
            Assert.Contains("Paused", resumable);

            Assert.Contains("Charging has resumed successfully.", run.Do("tap Resume Charge", "tap Yes"));
            // The same wait after resuming brings back Pause Charge and clears the Paused state.
            run.Do("tap OK", "wait 65");
            Assert.Contains("Pause Charge", run.Screen);
            Assert.DoesNotContain("Paused", run.Screen);

            Assert.Contains("The cable has been unlocked successfully.", run.Do("tap Unlock Cable", "tap Yes"));
            // HostConsole records what reached the server, showing that the unlock was sent to
            // that charger.
            Assert.Contains("Cable unlocked on CP100101", run.HostConsole.ToString());
            // Close leaves session options and returns to active charging.
            Assert.Contains("== FormActiveCharging ==", run.Do("tap OK", "tap Close"));
        }

        [Fact]
        public void SignOut()
        {
            using var run = new AppRun();
            run.SignIn("driver@example.org");
            run.Do("tap settings.png", "tap Sign Out");
            // Answering No keeps the main menu popup open and the user signed in.
            Assert.Contains("== popup PopupMainMenu ==", run.Do("tap No"));
            run.Do("tap Sign Out");
            string signedOut = run.Do("tap Yes");
            Assert.Contains("== FormSignIn ==", signedOut);
            Assert.DoesNotContain("== popup", signedOut);

            // The next user's pushes, and no longer the last one's, reach the phone.
            run.SignIn("demo@example.org");
            // PushTags holds a single registration whose only tag is the new account, so the
            // previous user's tag was not kept.
            Assert.Equal(new[] { "demo@example.org" }, Assert.Single(run.PushTags()));
            run.Do("tap settings.png", "tap Sign Out", "tap Yes");
            // A relaunch after signing out stays on the sign-in form.
            Assert.Contains("== FormSignIn ==", run.Start());
        }

        [Fact]
        public void ChargeHistory()
        {
            using var run = new AppRun();
            run.SignIn("driver@example.org");
            // Charge History opens from the settings menu and lists each past session's site.
            string history = run.Do("tap settings.png", "tap Charge History");
            Assert.Contains("== FormChargeHistory ==", history);
            Assert.Contains("Harbour Car Park", history);
            Assert.Contains("Market Square", history);
            // 7 and 12 kWh.
            Assert.Contains("19.00", history);
            // Return goes back to the scan page.
            Assert.Contains("== FormScanQR ==", run.Do("tap Return"));
        }

        [Fact]
        public void AccountSettingsAddAndUpdateCards()
        {
            using var run = new AppRun();
            run.SignIn("driver@example.org");
            string account = run.Do("tap settings.png", "tap Account Settings");
            Assert.Contains("First name: Dana", account);
            // "(1 items)" is the size of the card list, which starts with the primary card.
            Assert.Contains("Work Visa - Expiry 12/30 (1 items)", account);

            run.Do("tap Add New");
            EnterCard(run, "11", "424242424242");
            // Twelve digits fill only three boxes and are refused as not 16 digits.
            Assert.Contains("Please enter a valid 16 digit card number", run.Do("tap Confirm"));
            run.Do("tap Ok");
            EnterCard(run, "13");
            // Month 13 is refused before anything is saved.
            Assert.Contains("Please enter a valid expiry month (MM)", run.Do("tap Confirm"));
            run.Do("tap Ok");
            EnterCard(run, "11");
            string added = run.Do("tap Confirm");
            Assert.Contains("Card Saved", added);
            // The new card appears with expiry 11/30 and the list grows to two.
            Assert.Contains("Holiday Card - Expiry 11/30 (2 items)", run.Do("tap Ok"));

            run.Do("tap Update");
            EnterCard(run, "10");
            run.Do("tap Confirm", "tap Ok");
            // Update changes the card in place: the expiry becomes 10/30 and the count stays at
            // two.
            Assert.Contains("Holiday Card - Expiry 10/30 (2 items)", run.Screen);
            Assert.Contains("== FormScanQR ==", run.Do("tap Return"));
        }

        [Fact]
        public void NotificationSettingsAreSaved()
        {
            using var run = new AppRun();
            run.SignIn("driver@example.org");
            string before = run.Do("tap settings.png", "tap Notification Settings");
            // Box 3 starts unticked; ticking it and confirming saves the preference.
            Assert.Contains("[3] (uncheckedCB.png)", before);
            Assert.Contains("Preferences Saved", run.Do("tap 3", "tap Confirm"));
            run.Do("tap Ok");

            run.Start();
            string after = run.Do("tap settings.png", "tap Notification Settings");
            // After a relaunch the box is still ticked, so the choice was stored.
            Assert.Contains("[3] (checkedCB.png)", after);
        }

        [Fact]
        public void PushMessagesAreShownAndBrokenOnesLogged()
        {
            using var run = new AppRun();
            // While the app is open, a push shows both a system notification and an in-app dialog.
            string shown = run.Do("push title=Charge done message=Your car is full");
            Assert.Contains("notification: Charge done | Your car is full", shown);
            Assert.Contains("== dialog ==", shown);
            run.Do("tap Ok");

            // A push with a title key but no value cannot be read; the failure is written to
            // pushError.txt in the run's storage and names OnMessage.
            run.Do("push title");
            string log = File.ReadAllText(Path.Combine(run.Storage, "sdcard", "Download", "pushError.txt"));
            Assert.Contains("OnMessage", log);

            // Once the app is closed a message only notifies.
            run.Do("close");
            string closed = run.Do("push title=Unplugged message=Session ended");
            Assert.Contains("notification: Unplugged | Session ended", closed);
            // No dialog can appear once the app is closed, so only the notification is shown.
            Assert.DoesNotContain("== dialog ==", closed);
        }

        [Fact]
        public void TranslatedScreens()
        {
            // AppRun takes the starting language, and Start relaunches in another; nn and nb give
            // different wording for the same field.
            using var run = new AppRun("es");
            Assert.Contains("<Iniciar sesión>", run.Screen);
            Assert.Contains("Correo electrónico del conductor", run.Screen);
            Assert.Contains("Bilførar sin e-postadresse", run.Start("nn"));
            Assert.Contains("Bilførers ePostadresse", run.Start("nb"));
            Assert.Contains("<Sign In>", run.Start("en"));
        }

        [Fact]
        public void ExpiredSessionReturnsToSignIn()
        {
            using var run = new AppRun();
            run.SignIn("driver@example.org");
            // After the server restarts the saved sign-in is no longer valid, so the next request,
            // made by Charge History, is refused and the app returns to sign-in with a message.
            run.RestartHost();
            string expired = run.Do("tap settings.png", "tap Charge History");
            Assert.Contains("Your login session has expired - please sign in again", expired);
            Assert.Contains("== FormSignIn ==", expired);
        }
    }
}
