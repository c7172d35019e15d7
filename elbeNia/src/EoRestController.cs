/*
 * Wraps the server endpoints the app uses as static methods over the shared App.client. Requests
 * with a body go through send, which serializes any object to JSON. Reads go through get, which
 * turns a refused or failed request into null. Plain actions go through call, which reduces the
 * outcome to a bool. Sign-in, registration and the session lookup read status codes themselves so
 * the caller can tell which kind of failure happened. Several results are wrapped into EoSession,
 * EoSite or EoCharger before they are returned, and the currency symbols are stored in
 * App.curSymbols.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace elbeNia
{
    /// <summary>
    /// Calls to the operator's REST server over App.client. A network failure gives null, false or
    /// "ERROR" to the caller, never an exception. The sign-in token is kept with StorageManager.
    /// </summary>
    public static class EoRestController
    {
        /// <summary>
        /// Request timeout in milliseconds.
        /// </summary>
        public static int clientTimeout = 30000;

        /// <summary>
        /// Filled by getUserInfo from the JSON of api/user, which Json.NET matches to these public
        /// fields by name, ignoring case. A field the answer lacks stays null, or 0 for demo.
        /// </summary>
        public class UserInfo
        {
            public string firstName;
            public string lastName;
            public string Email;
            public string host;
            public string ufoc;
            public string seshEnd;
            public string payment;
            public string offers;
            public string pushUpdated;
            public string latestTC;
            public string agreedTC;
            public string latestPP;
            public string agreedPP;
            public int demo;
        }

        /// <summary>
        /// Builds and sends one request without catching anything, so each caller wraps it in its
        /// own try. A relative path like this only works against a base address set on App.client.
        /// </summary>
        static Task<HttpResponseMessage> send(HttpMethod method, string path, object body)
        {
            var request = new HttpRequestMessage(method, path);
            // With a null body no content is sent, which the session actions below rely on.
            // Otherwise the object's property names become the JSON keys.
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            return App.client.SendAsync(request);
        }

        /// <summary>
        /// The answer read as T, or null when the server refuses or cannot be reached.
        /// </summary>
        static async Task<T> get<T>(string path) where T : class
        {
            // Any exception ends here as null, whether it comes from the network or from JSON that
            // does not fit T. A refusal and an outage therefore look the same to callers.
            try
            {
                HttpResponseMessage response = await App.client.GetAsync(path);
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }
                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// True only for a 2xx answer; a non-success status and a thrown exception both give false.
        /// </summary>
        static async Task<bool> call(HttpMethod method, string path, object body)
        {
            try
            {
                return (await send(method, path, body)).IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns "SUCCESS" after saving the new token, "UNVERIFIED" on 403, "FAILED" on any other
        /// refusal, and "ERROR" when the request throws. Because the old token is deleted first,
        /// every outcome but SUCCESS leaves no token stored, and FormSplashScreen checks for that
        /// token on its next start.
        /// </summary>
        public static async Task<string> tokenRequest(string username, string password)
        {
            // A new sign-in replaces any token kept from before.
            StorageManager.deleteKey("token");
            try
            {
                HttpResponseMessage response = await send(HttpMethod.Post, "api/token", new { email = username, password = password });
                if (response.IsSuccessStatusCode)
                {
                    var answer = JsonConvert.DeserializeObject<Dictionary<string, string>>(await response.Content.ReadAsStringAsync());
                    // An answer without a token key makes the indexer throw KeyNotFoundException,
                    // which the catch turns into "ERROR" with no token saved.
                    StorageManager.overwriteKey("token", answer["token"]);
                    return "SUCCESS";
                }
                if (response.StatusCode == HttpStatusCode.Forbidden)
                {
                    return "UNVERIFIED";
                }
                return "FAILED";
            }
            catch (Exception)
            {
                return "ERROR";
            }
        }

        public static Task<UserInfo> getUserInfo()
        {
            return get<UserInfo>("api/user");
        }

        /// <summary>
        /// "SUCCESS", "FAILED#" followed by the server's reason, or "ERROR".
        /// </summary>
        public static async Task<string> register(string firstName, string lastName, string email, string password, string confirmPassword)
        {
            try
            {
                // The anonymous object's property names become the JSON keys, so the server
                // receives firstName, lastName, email, password and confirmPassword under exactly
                // those names.
                HttpResponseMessage response = await send(HttpMethod.Post, "api/register", new { firstName, lastName, email, password, confirmPassword });
                if (response.IsSuccessStatusCode)
                {
                    return "SUCCESS";
                }
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    // Only a 400 answer is read for a reason: a message "Email taken" gives
                    // "FAILED#Email taken". A 400 without a message key throws and becomes
                    // "ERROR", as does any other non-success status.
                    var answer = JsonConvert.DeserializeObject<Dictionary<string, string>>(await response.Content.ReadAsStringAsync());
                    return "FAILED#" + answer["message"];
                }
                return "ERROR";
            }
            catch (Exception)
            {
                return "ERROR";
            }
        }

        public static Task<bool> resendConfirmation(string email)
        {
            return call(HttpMethod.Post, "api/resend", new { email });
        }

        public static Task<bool> forgotPass(string email)
        {
            return call(HttpMethod.Post, "api/forgot", new { email });
        }

        public static Task<bool> updateRegion(string region)
        {
            return call(HttpMethod.Put, "api/user/region", new { region });
        }

        public static Task<bool> updateUserInfo(bool seshEnd, bool payment, bool offers)
        {
            // Each flag goes out as the text "1" or "0": (true, false, true) sends seshEnd "1",
            // payment "0" and offers "1".
            return call(HttpMethod.Put, "api/user/notifications", new { seshEnd = seshEnd ? "1" : "0", payment = payment ? "1" : "0", offers = offers ? "1" : "0" });
        }

        public static Task<bool> updateTCVer(string version)
        {
            return call(HttpMethod.Put, "api/user/tc", new { version });
        }

        public static Task<bool> updatePPVer(string version)
        {
            return call(HttpMethod.Put, "api/user/pp", new { version });
        }

        /// <summary>
        /// The user's active session; type "SESSION404" when there is none, null when the server
        /// cannot be reached.
        /// </summary>
        public static async Task<EoSession> mySession()
        {
            try
            {
                HttpResponseMessage response = await App.client.GetAsync("api/session");
                // The 404 test has to come before the success test, because 404 is also a
                // non-success code and would otherwise give null. The session built here carries
                // nothing but its type.
                if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    return new EoSession(null, null, "SESSION404", false, 0);
                }
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }
                return new EoSession(JsonConvert.DeserializeObject<SessionModel>(await response.Content.ReadAsStringAsync()));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Task<bool> confirmSession(int chargerUID, string options, int value)
        {
            // The charger UID goes out under the key uid, alongside options and value.
            return call(HttpMethod.Post, "api/session", new { uid = chargerUID, options, value });
        }

        public static Task<bool> stopSession()
        {
            // A null body reaches send, so these session actions post with no content.
            return call(HttpMethod.Post, "api/session/stop", null);
        }

        public static Task<bool> resumeSession()
        {
            return call(HttpMethod.Post, "api/session/resume", null);
        }

        public static Task<bool> unlockCable()
        {
            return call(HttpMethod.Post, "api/session/unlock", null);
        }

        public static async Task<List<EoSession>> newSessionHistory()
        {
            List<SearchModel> history = await get<List<SearchModel>>("api/history");
            // A null list from get stays null through ?., while an empty history gives an empty
            // list.
            return history?.Select(model => new EoSession(model)).ToList();
        }

        public static Task<QRCode> checkQR(string serial)
        {
            // EscapeDataString keeps the serial a single path segment: "AB 1/2" is sent as
            // "AB%201%2F2".
            return get<QRCode>("api/qr/" + Uri.EscapeDataString(serial));
        }

        public static async Task<EoSite> getSite(int cpid)
        {
            SiteFullModel site = await get<SiteFullModel>("api/sites/" + cpid);
            // Only a model that arrived is wrapped; null passes straight through to the caller.
            return site == null ? null : new EoSite(site);
        }

        public static async Task<List<EoCharger>> getChargersInSite(int cpid)
        {
            List<ChargerModel> chargers = await get<List<ChargerModel>>("api/sites/" + cpid + "/chargers");
            return chargers?.Select(model => new EoCharger(model)).ToList();
        }

        public static async Task<EoCharger> getCharger(int uid)
        {
            ChargerModel charger = await get<ChargerModel>("api/chargers/" + uid);
            return charger == null ? null : new EoCharger(charger);
        }

        /// <summary>
        /// Sites whose name or town holds the text.
        /// </summary>
        public static Task<List<SiteModel>> searchSites(string text)
        {
            // Escaping keeps spaces and & inside the query value: "St Ives" is sent as
            // search=St%20Ives.
            return get<List<SiteModel>>("api/sites?search=" + Uri.EscapeDataString(text));
        }

        /// <summary>
        /// The user's cards, the primary card first.
        /// </summary>
        public static Task<List<PayMethodShort>> getPayMethods()
        {
            return get<List<PayMethodShort>>("api/paymethods");
        }

        public static Task<bool> addPayMethod(PayMethodModel payment)
        {
            return call(HttpMethod.Post, "api/paymethods", payment);
        }

        /// <summary>
        /// Replaces the user's card for the payment account named by payment.stid.
        /// </summary>
        public static Task<bool> editPayMethod(PayMethodModel payment)
        {
            return call(HttpMethod.Put, "api/paymethods", payment);
        }

        /// <summary>
        /// The publishable key of a payment account; stid 0 asks for the default account.
        /// </summary>
        public static Task<StripeKeyModel> getStripeKey(int stid)
        {
            return get<StripeKeyModel>("api/stripekey/" + stid);
        }

        public static async Task<bool> getCurrencySymbols()
        {
            // On failure App.curSymbols keeps whatever it held and false is returned;
            // FormSplashScreen ignores that result.
            Dictionary<string, string> symbols = await get<Dictionary<string, string>>("api/currencies");
            if (symbols == null)
            {
                return false;
            }
            App.curSymbols = symbols;
            return true;
        }
    }
}
