/*
 * Tests the pricing, parsing and security rules beneath the screens, with no app or server
 * running: how EoSession encodes charge options and prices a session, how EoSite fills in missing
 * tariff fields, how EoCharger maps status codes, how Utility reads QR codes, and how the
 * certificate check installed by CertificateValidator decides. Helpers build a charger, a site and
 * a running session, and rates and minimum payments are given in hundredths of the currency, so
 * payR1 150 is 1.50. Three tests change process-wide state: the currency symbol table, the UI
 * culture and the global ServicePointManager callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using elbeNia;
using Xunit;

namespace elbeNia.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Every helper charger has serial CP100101 and differs only in its status code, which
        /// defaults to 201.
        /// </summary>
        static EoCharger Charger(string status = "201")
        {
            return new EoCharger(new ChargerModel { UID = "101", SerialNo = "CP100101", StatID = status });
        }

        /// <summary>
        /// The defaults describe an hourly GBP site with option code 10000; tUnit is in seconds, so
        /// 3600 is an hour and 900 a 15-minute interval.
        /// </summary>
        static EoSite Site(string appPayOpts = "10000", int payR1 = 0, int payR3 = 0, int payR4 = 0, int payKWH = 0, int minPay = 0, int tUnit = 3600)
        {
            return new EoSite { appPayOpts = appPayOpts, payR1 = payR1, payR3 = payR3, payR4 = payR4, payKWH = payKWH, minPay = minPay, tUnit = tUnit, curID = "GBP" };
        }

        static EoSession Running(EoSite site, int minutes, int energyWs = 0)
        {
            // PiTime is set that many minutes before now, so estimates see that much elapsed time;
            // energy is in watt-seconds, with 3,600,000 being 1 kWh.
            return new EoSession(site, Charger(), "Just Charge", false, 0) { PiTime = Utility.GetUnixTime() - minutes * 60, ESKWH = energyWs };
        }

        [Fact]
        public void OptionCodesRoundTripThroughTheSessionModel()
        {
            // Each code has five places: plain charge, time limit, energy limit, cost limit and
            // off-peak, and the flag sets the last place.
            Assert.Equal("10000", new EoSession(null, null, "Just Charge", false, 0).getOptions());
            Assert.Equal("01001", new EoSession(null, null, "Limit Time", true, 0).getOptions());
            Assert.Equal("00100", new EoSession(null, null, "Limit Power", false, 0).getOptions());
            Assert.Equal("00011", new EoSession(null, null, "Limit Cost", true, 0).getOptions());

            // Read back from a server model, UATP becomes the energy value, and the final 1 sets
            // off-peak.
            var power = new EoSession(new SessionModel { PaymetnOpts = "00101", UATP = "12" });
            Assert.Equal("Limit Power", power.type);
            Assert.Equal(12, power.value);
            Assert.True(power.cheapRate);
            Assert.Equal("00101", power.getOptions());

            // A time limit keeps its type, off-peak flag and length in seconds; a code too short
            // reads as a plain charge.
            var time = new EoSession(new SessionModel { PaymetnOpts = "01001", PiTime = "1000", UATime = "6400" });
            Assert.Equal("Limit Time", time.type);
            // The length is UATime minus PiTime: 6400 - 1000 = 5400 seconds.
            Assert.Equal(5400, time.value);
            Assert.True(time.cheapRate);
            Assert.Equal("10000", new EoSession(new SessionModel { PaymetnOpts = "1" }).PayOpts);
        }

        [Fact]
        public void TotalCostHonoursTheMinimumPayment()
        {
            // 7200 seconds is two hours at 1.50, so 3.00; a 5.00 minimum lifts that, but with no
            // rate the cost stays 0 whatever the minimum.
            Assert.Equal(3.00m, new EoSession(Site(payR1: 150), null, "Limit Time", false, 7200).getTotalCost());
            Assert.Equal(5.00m, new EoSession(Site(payR1: 150, minPay: 500), null, "Limit Time", false, 7200).getTotalCost());
            Assert.Equal(0m, new EoSession(Site(minPay: 500), null, "Limit Time", false, 7200).getTotalCost());
        }

        [Fact]
        public void EstimatedCostFollowsEachTariffShape()
        {
            // Hourly: an hour at 1.20.
            Assert.Equal(1.20m, Running(Site(payR1: 120), 60).getEstCost());
            // First two hours at 2.00, then 3.00 an hour: three hours cost 4.00 + 3.00.
            Assert.Equal(7.00m, Running(Site(payR1: 200, payR4: 120, payR3: 300), 180).getEstCost());
            // Interval: 20 minutes are two 15-minute blocks at 1.00.
            Assert.Equal(2.00m, Running(Site("10001", payR1: 100, tUnit: 900), 20).getEstCost());
            // Per kWh: 2.5 kWh is charged as 3 kWh at 0.35.
            Assert.Equal(1.05m, Running(Site(payKWH: 35), 30, 9000000).getEstCost());
            // The minimum payment is the floor.
            Assert.Equal(2.50m, Running(Site(payR1: 120, minPay: 250), 60).getEstCost());
            // No charger known: no estimate.
            Assert.Equal(0m, new EoSession(Site(payR1: 120), null, "Just Charge", false, 0).getEstCost());
        }

        [Fact]
        public void OptionSummaryAndEnergy()
        {
            // curSymbols is static and shared by every test in the process; it is set here so GBP
            // prints as £.
            App.curSymbols = new Dictionary<string, string> { { "GBP", "£" } };
            var hourly = new EoSession(Site(payR1: 250), Charger(), "Limit Time", false, 5400);
            // An hourly site charges for the exact length: 2.50 × 1.5 hours = 3.75.
            Assert.Equal("This session will last 01:30 hours and cost up to £3.75", hourly.getOptionSummary());
            var interval = new EoSession(Site("10001", payR1: 250), Charger(), "Limit Time", false, 5400);
            // With the interval code and the default one-hour unit, 1.5 hours rounds up to two
            // units: 2 × 2.50 = 5.00.
            Assert.Equal("This session will last 01:30 hours and cost up to £5.00", interval.getOptionSummary());
            // A site with no rate gives an empty summary.
            Assert.Equal("", new EoSession(Site(), Charger(), "Limit Time", false, 5400).getOptionSummary());

            // getKWH divides watt-seconds by 3,600,000, so 9,000,000 is 2.5.
            Assert.Equal(1.00m, new EoSession(null, null, "", false, 0) { ESKWH = 3600000 }.getKWH());
            Assert.Equal(2.5m, new EoSession(null, null, "", false, 0) { ESKWH = 9000000 }.getKWH());
        }

        [Fact]
        public void SiteDefaultsForMissingTariffFields()
        {
            // An empty tUnit defaults to 900 and a missing tUnitMax to 86400 seconds, while the EU
            // currency code becomes GBP.
            var site = new EoSite(new SiteFullModel { cpid = "4", tUnit = "", tUnitMax = null, curID = "EU", payR4 = "120" });
            Assert.Equal(900, site.tUnit);
            Assert.Equal(86400, site.tUnitMax);
            Assert.Equal("GBP", site.curID);
            Assert.Equal(120, site.payR4);

            site = new EoSite(new SiteFullModel { tUnit = "3600", tUnitMax = "abc", curID = "NOK" });
            Assert.Equal(3600, site.tUnit);
            // An unreadable maximum gives 0, unlike a missing one, and NOK is kept as given.
            Assert.Equal(0, site.tUnitMax);
            Assert.Equal("NOK", site.curID);

            // The summary form reads only the first two rates.
            var summary = new EoSite(new SiteModel { cpid = "2", payR1 = "150", payR2 = "75" });
            Assert.Equal(2, summary.cpid);
            Assert.Equal(150, summary.payR1);
            Assert.Equal(0, summary.tUnit);
            // The plain-charge option code counts as uncapped.
            Assert.True(new EoSite { appPayOpts = "10000" }.Uncapped());
        }

        [Fact]
        public void ChargerStatusCodes()
        {
            // Codes 200, 201 and 202 map to 1, 2 and 3; 220 maps to 0, and an unknown code such as
            // 999 reads as Offline.
            Assert.Equal(1, Charger("200").getStatusCode());
            Assert.Equal("Available\r\n(No EV)", Charger("200").getStatus());
            Assert.Equal(2, Charger("201").getStatusCode());
            Assert.Equal("Ready to Charge", Charger("201").getStatus());
            Assert.Equal(3, Charger("202").getStatusCode());
            Assert.Equal("In Use", Charger("202").getStatus());
            Assert.Equal(0, Charger("220").getStatusCode());
            Assert.Equal("Offline", Charger("999").getStatus());
        }

        [Fact]
        public void TranslationPacksAndFallback()
        {
            // CurrentUICulture carries on into later code on this thread, so it is restored in
            // finally even when an assertion fails.
            CultureInfo before = CultureInfo.CurrentUICulture;
            try
            {
                CultureInfo.CurrentUICulture = new CultureInfo("es");
                Assert.Equal("Iniciar sesión", T.translate("Sign In"));
                Assert.Equal("Vale", T.translate("OK"));
                Assert.Equal("Greywater Commerce Centre", T.translate("Greywater Commerce Centre"));
                CultureInfo.CurrentUICulture = new CultureInfo("nb");
                Assert.Equal("Logg ut", T.translate("Sign Out"));
                CultureInfo.CurrentUICulture = new CultureInfo("de");
                Assert.Equal("Sign Out", T.translate("Sign Out"));
                T.TestTranslation();
            }
            finally
            {
                CultureInfo.CurrentUICulture = before;
            }
        }

        [Fact]
        public void QrCodesHoldTheSerialBareOrInALink()
        {
            // The link form is accepted with a trailing slash, and ExtractQR returns the bare
            // serial from it.
            Assert.True(Utility.CheckQRFormat("CP100101"));
            Assert.True(Utility.CheckQRFormat("https://charge.example/cp/CP100101/"));
            Assert.Equal("CP100101", Utility.ExtractQR("https://charge.example/cp/CP100101/"));
            // A serial that is too short fails, and so does plain text.
            Assert.False(Utility.CheckQRFormat("CP1001"));
            Assert.False(Utility.CheckQRFormat("hello"));
            // An SM code is a Mini: CheckNotMini rejects it, and it is not a charger QR.
            Assert.False(Utility.CheckNotMini("SM200001"));
            Assert.False(Utility.CheckQRFormat("SM200001"));
            Assert.True(Utility.CheckNotMini("CP100101"));
        }

        [Fact]
        public void CertificatePinningAcceptsOnlyTheListedKey()
        {
            // SetUp installs a process-wide ServicePointManager callback, which is read back here
            // and called directly with no sender and no chain.
            elbeNia.Droid.CertificateValidator.SetUp();
            RemoteCertificateValidationCallback validate = ServicePointManager.ServerCertificateValidationCallback;

            using RSA other = RSA.Create(2048);
            var unlisted = new CertificateRequest("CN=api.chargehost.example", other, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            // A certificate with a fresh key is refused even with no policy errors, and a null
            // certificate is refused too.
            Assert.False(validate(null, unlisted, null, SslPolicyErrors.None));
            Assert.False(validate(null, null, null, SslPolicyErrors.None));

            // A certificate carrying the pinned public key, issued by any signer, is accepted.
            byte[] pinned = Convert.FromHexString("3082010A0282010100BD1E921808B20E5AB7BC6D81143E7A7898E9581F5E443BBD9023F40530512152EFE631CC9AAB23BEA6DEF88977ADD463AD5482EE66407657F95646BFFAF1C0A1E13F0972593ECE702EA39986134838641B92751D21309C7006328A2E94E78FF2CA06E9DF9BF18344A141CA3E707B7BA536B0F3F9569FE7B0316DE8973AA0E7CAFF87D5F88E64B1C8920F1339DA4260EEEACBABE60A0C0C38FB7ECEBB68EECD0A26D0EB6372109D4282FAB4A48D31310843C67AEE872E284A99BC90AA2340E63151197C47768EEF4535E1D9AEEB5C41DBE2475B2E8DE29712FE42903A32FB8346C7DEB9153DF71E84C617BE324A397F2E4EA93D0FE29D62A1D0D4CF40C968F03F0203010001");
            // Wraps the listed key bytes as an RSA public key (the OID is rsaEncryption and {5, 0}
            // the DER NULL parameters) so a certificate can carry that key without its private
            // half.
            var key = new PublicKey(new Oid("1.2.840.113549.1.1.1"), new AsnEncodedData(new byte[] { 5, 0 }), new AsnEncodedData(pinned));
            // The unrelated key signs this certificate under a different issuer, so its chain
            // cannot verify, and the call passes chain errors.
            var listed = new CertificateRequest(new X500DistinguishedName("CN=api.chargehost.example"), key, HashAlgorithmName.SHA256)
                .Create(new X500DistinguishedName("CN=Any Signer"), X509SignatureGenerator.CreateForRSA(other, RSASignaturePadding.Pkcs1),
                    DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1), new byte[] { 1 });
            Assert.True(validate(null, listed, null, SslPolicyErrors.RemoteCertificateChainErrors));
        }
    }
}
