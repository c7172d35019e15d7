/*
 * Registers an Android implementation of IStripeManager with the Xamarin.Forms dependency service;
 * it sets the Stripe key, turns card details into a Stripe token and creates a customer from that
 * token. init must run first, because it sets the global key and HTTP handler that the token and
 * customer services rely on. addCustomer looks up the user, calls getCardToken and returns null if
 * there is no user info, no token, or a StripeException.
 */
using elbeNia.Droid;
using Stripe;
using System;
using System.Threading.Tasks;
using Xamarin.Android.Net;
using Stripe.Infrastructure;
[assembly: Xamarin.Forms.Dependency(typeof(elbeNia.Droid.StripeAndroid))]

namespace elbeNia.Droid
{
	public class StripeAndroid : IStripeManager
	{
		public StripeAndroid()
		{
		}

		public async Task init(string publicKey)
		{
			StripeConfiguration.SetApiKey(publicKey);


			StripeConfiguration.HttpMessageHandler = new AndroidClientHandler(); //(*This instruction enables Stripe to work in Xamarin/Android*)
		}

		public async Task<string> addCustomer( CardModel card)  {

			string custID = null;

			EoRestController.UserInfo uInfo = await EoRestController.getUserInfo();

			if (uInfo != null)
			{

		
				try
				{

					var myCustomer = new StripeCustomerCreateOptions();
					var tok = await getCardToken(card);
					// A failed tokenization creates no customer, which would have no card.
					if (tok == null)
					{
						return custID;
					}
					myCustomer.Email = uInfo.Email;
					myCustomer.SourceToken = tok;

					var customerService = new StripeCustomerService();
					var stripeCustomer = await customerService.CreateAsync(myCustomer);
					custID = stripeCustomer.Id;
				}
				catch (StripeException)
				{

				}
			}

			return custID;
		}

		public async Task<string> getCardToken(CardModel card)
		{
			string tokenID = null;
			var myToken = new StripeTokenCreateOptions();
			var myCardDetails = new StripeCreditCardOptions();

		
			myCardDetails.Name = card.holder;
			myCardDetails.Number = card.number;
			myCardDetails.Cvc = card.cvv;
			// int.Parse runs outside the try block, so a non-numeric month or year throws to the
			// caller instead of producing a null token.
			myCardDetails.ExpirationMonth = int.Parse(card.expiryMonth);
			myCardDetails.ExpirationYear = int.Parse(card.expiryYear);
			myToken.Card = myCardDetails;

			var tokenService = new StripeTokenService();
			try
			{
				// Any exception here leaves tokenID null, which addCustomer treats as failure.
				var token = await tokenService.CreateAsync(myToken);
				tokenID = token.Id;

			}
			catch (Exception)
			{

			}

			return tokenID;

		}
	}
}
