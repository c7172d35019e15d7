// Stand-in for the old Stripe.net API (StripeConfiguration, StripeTokenService,
// StripeCustomerService) and Xamarin.Android.Net.AndroidClientHandler: cards are checked locally
// the way Stripe checks them, and tokens and customers get fresh ids.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using StandIn;
using Stripe.Infrastructure;

namespace Stripe
{
    public static class StripeConfiguration
    {
        internal static string ApiKey;

        /// <summary>
        /// Stored but never used: no call here makes an HTTP request.
        /// </summary>
        public static HttpMessageHandler HttpMessageHandler { get; set; }

        public static void SetApiKey(string newApiKey) => ApiKey = newApiKey;
    }

    public class StripeException : Exception
    {
        public StripeException(string message) : base(message)
        {
        }
    }

    public class StripeCreditCardOptions
    {
        public string Name { get; set; }
        public string Number { get; set; }
        public string Cvc { get; set; }
        public int? ExpirationMonth { get; set; }
        public int? ExpirationYear { get; set; }
    }

    public class StripeTokenCreateOptions
    {
        public StripeCreditCardOptions Card { get; set; }
    }

    public class StripeToken
    {
        public string Id { get; internal set; }
    }

    public class StripeTokenService
    {
        public Task<StripeToken> CreateAsync(StripeTokenCreateOptions createOptions)
        {
            return StripeApi.Call(() =>
            {
                StripeApi.CheckCard(createOptions.Card);
                return new StripeToken { Id = StripeApi.NewToken() };
            });
        }
    }

    public class StripeCustomerCreateOptions
    {
        public string Email { get; set; }
        public string SourceToken { get; set; }
    }

    public class StripeCustomer
    {
        public string Id { get; internal set; }
    }

    public class StripeCustomerService
    {
        public Task<StripeCustomer> CreateAsync(StripeCustomerCreateOptions createOptions)
        {
            return StripeApi.Call(() =>
            {
                StripeApi.UseToken(createOptions.SourceToken);
                // The email is ignored and the customer is stored nowhere.
                return new StripeCustomer { Id = "cus_" + Guid.NewGuid().ToString("N").Substring(0, 14) };
            });
        }
    }
}

namespace Stripe.Infrastructure
{
    public static class StripeApi
    {
        static readonly HashSet<string> unusedTokens = new HashSet<string>();

        /// <summary>What every call goes through: the network and an API key are needed.</summary>
        internal static Task<T> Call<T>(Func<T> request)
        {
            return Task.Run(() =>
            {
                if (!PhoneState.NetworkOn)
                    throw new HttpRequestException("Unable to resolve host \"api.stripe.com\": No address associated with hostname");
                // Any non-empty key is accepted, whereas Stripe rejects keys it does not know.
                if (string.IsNullOrEmpty(StripeConfiguration.ApiKey))
                    throw new StripeException("You did not provide an API key.");
                return request();
            });
        }

        internal static string NewToken()
        {
            string id = "tok_" + Guid.NewGuid().ToString("N").Substring(0, 24);
            lock (unusedTokens) unusedTokens.Add(id);
            return id;
        }

        internal static void UseToken(string id)
        {
            lock (unusedTokens)
                if (id == null || !unusedTokens.Remove(id))
                    throw new StripeException("No such token: '" + id + "'");
        }

        internal static void CheckCard(StripeCreditCardOptions card)
        {
            // Only the number and expiry are checked; Cvc and Name are not looked at.
            string number = new string((card?.Number ?? "").Where(c => c != ' ').ToArray());
            if (number.Length < 12 || number.Length > 19 || !number.All(char.IsDigit) || !PassesLuhn(number))
                throw new StripeException("Your card number is incorrect.");
            int month = card.ExpirationMonth ?? 0, year = card.ExpirationYear ?? 0;
            if (year < 100)
                year += 2000;
            var today = DateTime.UtcNow;
            if (month < 1 || month > 12 || (year == today.Year && month < today.Month))
                throw new StripeException("Your card's expiration month is invalid.");
            if (year < today.Year || year > today.Year + 50)
                throw new StripeException("Your card's expiration year is invalid.");
        }

        public static bool PassesLuhn(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[digits.Length - 1 - i] - '0';
                if (i % 2 == 1)
                    d = d * 2 > 9 ? d * 2 - 9 : d * 2;
                sum += d;
            }
            return sum % 10 == 0;
        }
    }
}

namespace Xamarin.Android.Net
{
    /// <summary>
    /// Adds nothing to HttpClientHandler, so requests use the managed handler rather than Android's
    /// native HTTP stack.
    /// </summary>
    public class AndroidClientHandler : HttpClientHandler
    {
    }
}
