/*
 * Shows a popup form where the user types a card's description, holder name, 16-digit number in
 * four boxes, expiry month and year, and CVV, then turns that input into a saved payment method.
 * Confirm runs hideUI, then checkInput, then registerCustomer, which gets a token from the
 * platform IStripeManager service and hands it to savePayMethod, which adds or edits the method
 * through EoRestController. The static statusText object feeds the status label while the form is
 * hidden. Any failure shows an alert and calls showUI, and success closes every popup and sends
 * the "PayInputClosed" message.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;

namespace elbeNia
{
	class PopupPaymentInput : Rg.Plugins.Popup.Pages.PopupPage
	{
		/// <summary>
		/// The four card boxes each take four digits that registerCustomer joins into one number,
		/// and the first three move focus on to the next box once they are full.
		/// </summary>
		private Entry cardOne, cardTwo, cardThree, cardFour, cardDesc, cardHolder, cardCVV, expiryMonth, expiryYear;
		private Label cardDescription, cardHolderLabel, cardNumber, expiry, expiryMonthLabel, expiryYearLabel, statusLabel, cvv;
		/// <summary>
		/// The card model passed in is filled from the entries in registerCustomer and is also
		/// handed to PopupBillingInput by billingInput.
		/// </summary>
		private CardModel card;
		/// <summary>
		/// Sent to the server as a string in the stid field of the saved payment method.
		/// </summary>
		private int stid;
		/// <summary>
		/// Set by registerCustomer only when the Stripe manager returns a non-null token, and read
		/// by savePayMethod.
		/// </summary>
		private string cardToken;
		/// <summary>
		/// Static, so it is shared by every instance of this popup; each constructor replaces it
		/// with a new, empty binder.
		/// </summary>
		private static StringBinder statusText;
		/// <summary>
		/// When true savePayMethod edits an existing method, otherwise it adds a new one.
		/// </summary>
		private bool cardUpdate;
        private ImageButton returnButton, confirmButton;
        private ActivityIndicator loadingIndicator;
        /// <summary>
        /// When true a successful save replaces the app's main page with FormUserDetails.
        /// </summary>
        private bool loadUserDetails;

		public PopupPaymentInput (CardModel cardIn, string pKey, int stidIn, bool update, bool loadDetails)
		{
			// The Stripe manager is set up with the key before any control is built, so
			// getCardToken can use it later.
			DependencyService.Get<IStripeManager>().init (pKey);
            loadUserDetails = loadDetails;
			cardUpdate = update;
			stid = stidIn;
			card = cardIn;

			statusText = new StringBinder ();
			statusText.BoundString = "";
				
			var layout = new AbsoluteLayout
			{
				Padding = 2, MinimumHeightRequest = 50, HeightRequest = 50
			};

			cardDesc = new Entry { Placeholder = T.translate("Enter a memorable name"), FontSize = 15, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Start, VerticalOptions = LayoutOptions.CenterAndExpand };
			cardHolder = new Entry { Placeholder = T.translate("Enter exactly as shown"), FontSize = 15, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Start, VerticalOptions = LayoutOptions.CenterAndExpand };
			cardOne = new Entry { Placeholder = "", FontSize = 15, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, Keyboard = Keyboard.Numeric, VerticalOptions = LayoutOptions.CenterAndExpand };
			cardOne.TextChanged += CardOne_TextChanged;
			cardTwo = new Entry { Placeholder = "", FontSize = 15, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, Keyboard = Keyboard.Numeric, VerticalOptions = LayoutOptions.CenterAndExpand };
			cardTwo.TextChanged += CardTwo_TextChanged;
			cardThree = new Entry { Placeholder = "", FontSize = 15, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, Keyboard = Keyboard.Numeric, VerticalOptions = LayoutOptions.CenterAndExpand };
			cardThree.TextChanged += CardThree_TextChanged;
			cardFour = new Entry { Placeholder = "", FontSize = 15, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, Keyboard = Keyboard.Numeric, VerticalOptions = LayoutOptions.CenterAndExpand };
			expiryMonth = new Entry { FontSize = 15, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, Keyboard = Keyboard.Numeric, VerticalOptions = LayoutOptions.CenterAndExpand };
			expiryYear = new Entry { FontSize = 15, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, Keyboard = Keyboard.Numeric, VerticalOptions = LayoutOptions.CenterAndExpand };
			cardCVV = new Entry { FontSize = 15, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, Keyboard = Keyboard.Numeric, VerticalOptions = LayoutOptions.CenterAndExpand };

			cardDescription = new Label { Text = T.translate("Card Description"), FontSize = 16, FontFamily = App.ralewayMedium, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
			cardHolderLabel = new Label { Text = T.translate("Name on Card"), FontSize = 16, FontFamily = App.ralewayMedium, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
			cardNumber = new Label { Text = T.translate("Card Number"), FontSize = 16, FontFamily = App.ralewayMedium, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
			expiry = new Label { Text = T.translate("Expiry Date"), FontSize = 16, FontFamily = App.ralewayMedium, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
			expiryMonthLabel = new Label { Text = T.translate("Month") + " " + T.translate("(MM)"), FontSize = 16, FontFamily = App.ralewayMedium, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
			expiryYearLabel = new Label { Text = T.translate("Year") + " " + T.translate("(YY)"), FontSize = 16, FontFamily = App.ralewayMedium, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
			cvv = new Label { Text = T.translate("CVV/CSC"), FontSize = 16, FontFamily = App.ralewayMedium, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
			// The label reads BoundString from statusText, so checkInput and registerCustomer can
			// report progress by setting that property with no direct reference to the label.
			statusLabel = new Label { BindingContext = statusText, TextColor = Color.Black, FontSize = 16, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, };
			statusLabel.SetBinding(Label.TextProperty, "BoundString");

            loadingIndicator = new ActivityIndicator();
            // Colour components are fractions from 0 to 1, here red, green, blue and full opacity.
            loadingIndicator.Color = new Color(0.36,0.437,0.835,1);

            // With AbsoluteLayoutFlags.All every value is a proportion of the layout, so the
            // spinner is centred across, 40% of the way down, and takes 15% of the width and
            // height.
            AbsoluteLayout.SetLayoutBounds(loadingIndicator, new Rectangle(0.5, 0.4, 0.15, .15));
            AbsoluteLayout.SetLayoutFlags(loadingIndicator, AbsoluteLayoutFlags.All);

            // Added before any other child, so every later control is drawn on top of the spinner.
            layout.Children.Add(loadingIndicator);

			AbsoluteLayout.SetLayoutFlags(cardDesc, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(cardHolder, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(cardOne, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(cardTwo, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(cardThree, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(cardFour, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(expiryMonth, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(expiryYear, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(cardCVV, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(cardDescription, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(cardHolderLabel, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(cardNumber, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(expiry, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(expiryMonthLabel, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(expiryYearLabel, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(cvv, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutFlags(statusLabel, AbsoluteLayoutFlags.All);

			// Both branches place the same controls; Android sets the expiry month box a little
			// further right, keeps the buttons lower, and uses smaller label fonts.
			if (Device.OS == TargetPlatform.Android)
			{
				AbsoluteLayout.SetLayoutBounds(cardDesc, new Rectangle(.5, .05, .96, .2));
				AbsoluteLayout.SetLayoutBounds(cardHolder, new Rectangle(.5, .27, .96, .2));
				// With proportional bounds an X of 0 puts the left edge at the left and 1 puts the
				// right edge at the right, so .04, .34, .64 and .96 spread the four 22%-wide boxes
				// across one row.
				AbsoluteLayout.SetLayoutBounds(cardOne, new Rectangle(.04, .5, .22, .2));
				AbsoluteLayout.SetLayoutBounds(cardTwo, new Rectangle(.34, .5, .22, .2));
				AbsoluteLayout.SetLayoutBounds(cardThree, new Rectangle(.64, .5, .22, .2));
				AbsoluteLayout.SetLayoutBounds(cardFour, new Rectangle(.96, .5, .22, .2));
				AbsoluteLayout.SetLayoutBounds(expiryMonth, new Rectangle(.355, .75, .14, .2)); 
				AbsoluteLayout.SetLayoutBounds(expiryYear, new Rectangle(.9, .75, .14, .2)); 
				AbsoluteLayout.SetLayoutBounds(cardCVV, new Rectangle(.35, .88, .2, .2)); 

				AbsoluteLayout.SetLayoutBounds(cardDescription, new Rectangle(.1, -.05, .8, .2));
				AbsoluteLayout.SetLayoutBounds(cardHolderLabel, new Rectangle(.1, .17, .8, .2));
				AbsoluteLayout.SetLayoutBounds(cardNumber, new Rectangle(.1, .4, .8, .2));
				AbsoluteLayout.SetLayoutBounds(expiry, new Rectangle(.1, .63, .8, .2));
				AbsoluteLayout.SetLayoutBounds(expiryMonthLabel, new Rectangle(.04, .75, .35, .2));
				AbsoluteLayout.SetLayoutBounds(expiryYearLabel, new Rectangle(.82, .75, .35, .2));
				AbsoluteLayout.SetLayoutBounds(cvv, new Rectangle(.04, .88, .4, .2));
				// The status label overlaps the card number and expiry rows, which works because
				// hideUI hides those rows whenever it shows the label.
				AbsoluteLayout.SetLayoutBounds(statusLabel, new Rectangle(.5, .65, .8, .4));

				layout.Children.Add(cardDescription);
				layout.Children.Add(cardHolderLabel);
				layout.Children.Add(cardNumber);
				layout.Children.Add(expiryMonthLabel);
				layout.Children.Add(expiryYearLabel);
				layout.Children.Add(cvv);
				layout.Children.Add(expiry);
				layout.Children.Add(cardDesc);
				layout.Children.Add(cardHolder);
				layout.Children.Add(cardOne);
				layout.Children.Add(cardTwo);
				layout.Children.Add(cardThree);
				layout.Children.Add(cardFour);
				layout.Children.Add(expiryMonth);
				layout.Children.Add(expiryYear);
				layout.Children.Add(cardCVV);
				layout.Children.Add(statusLabel);

                // Each button is given the layout and its proportional bounds in its constructor
                // rather than being added to the children here.
                returnButton = new ImageButton("button_frame.png", T.translate("Cancel"), new Rectangle(0.05, 0.987, .48, .12), layout);
				returnButton.Clicked += ReturnButton_Clicked;
                confirmButton = new ImageButton("button_frame.png", T.translate("Confirm"), new Rectangle(0.95, 0.987, .48, .12), layout);
				confirmButton.Clicked += ConfirmButton_Clicked;

				// The status label starts hidden on Android; on iOS it stays visible but shows
				// nothing while statusText is still empty.
				statusLabel.IsVisible = false;
				cardDescription.FontSize = 14;
				cardHolderLabel.FontSize = 14;
				cardNumber.FontSize = 14;
				expiry.FontSize = 14;
				expiryMonthLabel.FontSize = 14;
				expiryYearLabel.FontSize = 14;
				cvv.FontSize = 14;
			}

			else if (Device.OS == TargetPlatform.iOS)
			{
				AbsoluteLayout.SetLayoutBounds(cardDesc, new Rectangle(.5, .05, .96, .2));
				AbsoluteLayout.SetLayoutBounds(cardHolder, new Rectangle(.5, .27, .96, .2));
				AbsoluteLayout.SetLayoutBounds(cardOne, new Rectangle(.04, .5, .22, .2));
				AbsoluteLayout.SetLayoutBounds(cardTwo, new Rectangle(.34, .5, .22, .2));
				AbsoluteLayout.SetLayoutBounds(cardThree, new Rectangle(.64, .5, .22, .2));
				AbsoluteLayout.SetLayoutBounds(cardFour, new Rectangle(.96, .5, .22, .2));
				AbsoluteLayout.SetLayoutBounds(expiryMonth, new Rectangle(.34, .75, .14, .2));
				AbsoluteLayout.SetLayoutBounds(expiryYear, new Rectangle(.9, .75, .14, .2));
				AbsoluteLayout.SetLayoutBounds(cardCVV, new Rectangle(.35, .88, .2, .2));

				AbsoluteLayout.SetLayoutBounds(cardDescription, new Rectangle(.1, -.05, .8, .2));
				AbsoluteLayout.SetLayoutBounds(cardHolderLabel, new Rectangle(.1, .17, .8, .2));
				AbsoluteLayout.SetLayoutBounds(cardNumber, new Rectangle(.1, .4, .8, .2));
				AbsoluteLayout.SetLayoutBounds(expiry, new Rectangle(.1, .63, .8, .2));
				AbsoluteLayout.SetLayoutBounds(expiryMonthLabel, new Rectangle(.04, .75, .35, .2));
				AbsoluteLayout.SetLayoutBounds(expiryYearLabel, new Rectangle(.82, .75, .35, .2));
				AbsoluteLayout.SetLayoutBounds(cvv, new Rectangle(.04, .88, .4, .2));
				AbsoluteLayout.SetLayoutBounds(statusLabel, new Rectangle(.5, .65, .8, .4));

				layout.Children.Add(cardDesc);
				layout.Children.Add(cardHolder);
				layout.Children.Add(cardOne);
				layout.Children.Add(cardTwo);
				layout.Children.Add(cardThree);
				layout.Children.Add(cardFour);
				layout.Children.Add(expiryMonth);
				layout.Children.Add(expiryYear);
				layout.Children.Add(cardCVV);
				layout.Children.Add(cardDescription);
				layout.Children.Add(cardHolderLabel);
				layout.Children.Add(cardNumber);
				layout.Children.Add(expiry);
				layout.Children.Add(expiryMonthLabel);
				layout.Children.Add(expiryYearLabel);
				layout.Children.Add(cvv);
				layout.Children.Add(statusLabel);

                returnButton = new ImageButton("button_frame.png", T.translate("Cancel"), new Rectangle(0.05, 0.97, .48, .12), layout);
				returnButton.Clicked += ReturnButton_Clicked;
                confirmButton = new ImageButton("button_frame.png", T.translate("Confirm"), new Rectangle(0.95, 0.97, .48, .12), layout);
				confirmButton.Clicked += ConfirmButton_Clicked;
			}
				
			layout.VerticalOptions = LayoutOptions.Fill;
			layout.HorizontalOptions = LayoutOptions.Fill;

			Frame frame = new Frame
			{
				Content = layout,
				MinimumHeightRequest = 50,
				Padding = 0
			};

			var layoutDetail = new AbsoluteLayout
			{
				Padding = 2
			};

            // Only the frame's position is proportional, so its height is in device units: a share
            // of the screen height on iOS and a fixed 340 elsewhere.
            if (Device.OS == TargetPlatform.iOS)
            {
                AbsoluteLayout.SetLayoutBounds(frame, new Rectangle(0.5, 0.5, 0.9, App.screenHeight/1.8));
            }
            else
            {
                AbsoluteLayout.SetLayoutBounds(frame, new Rectangle(0.5, 0.5, .9, 340));
            }

			// Centre values of 0.5 for X and Y place the frame in the middle of the popup.
			AbsoluteLayout.SetLayoutFlags(frame, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional);

			layoutDetail.Children.Add(frame);

			// Hooked up after the layout is built, so only text typed by the user is limited.
			cardDesc.TextChanged += CardDesc_TextChanged;

			Content = layoutDetail;
		}

		/// <summary>
		/// Cutting the text down to 50 characters raises TextChanged once more, and that second
		/// call finds exactly 50 and changes nothing.
		/// </summary>
		void CardDesc_TextChanged (object sender, TextChangedEventArgs e)
		{
			if (cardDesc.Text.Length > 50)
			{
				cardDesc.Text = cardDesc.Text.Substring (0, 50);
			}
		}

		/// <summary>
		/// Once the first box holds four or more characters the focus move is queued on the main
		/// thread, so it runs after the current text change event has finished.
		/// </summary>
		void CardOne_TextChanged (object sender, TextChangedEventArgs e)
		{
			if (cardOne.Text.Length > 3)
			{
				Device.BeginInvokeOnMainThread (() =>
					{
						cardTwo.Focus();
					});
			}
		}

		void CardTwo_TextChanged (object sender, TextChangedEventArgs e)
		{
			if (cardTwo.Text.Length > 3)
			{
				Device.BeginInvokeOnMainThread (() =>
					{
						cardThree.Focus();
					});
			}
		}

		void CardThree_TextChanged (object sender, TextChangedEventArgs e)
		{
			if (cardThree.Text.Length > 3)
			{
				Device.BeginInvokeOnMainThread (() =>
					{
						cardFour.Focus();
					});
			}
		}

		void CardFour_TextChanged (object sender, TextChangedEventArgs e)
		{
		}

		/// <summary>
		/// Hides every input and its label, disables both buttons and starts the spinner, leaving
		/// the status label as the only readable text while checks and network calls run.
		/// </summary>
		void hideUI ()
		{
			cardOne.IsVisible = false;
			cardTwo.IsVisible = false;
			cardThree.IsVisible = false;
			cardFour.IsVisible = false;
			cardDesc.IsVisible = false;
			cardHolder.IsVisible = false;
			cardCVV.IsVisible = false;
			expiryMonth.IsVisible = false;
			expiryYear.IsVisible = false;

			cardDescription.IsVisible = false;
			cardHolderLabel.IsVisible = false;
			cardNumber.IsVisible = false;
			expiry.IsVisible = false;
			expiryMonthLabel.IsVisible = false;
			expiryYearLabel.IsVisible = false;
			cvv.IsVisible = false;

			returnButton.disable ();
			confirmButton.disable ();
            loadingIndicator.IsRunning = true;
            statusLabel.IsVisible = true;
		}

		/// <summary>
		/// Undoes hideUI exactly, and is called on every path of ConfirmButton_Clicked that keeps
		/// the popup open.
		/// </summary>
		void showUI ()
		{
			cardOne.IsVisible = true;
			cardTwo.IsVisible = true;
			cardThree.IsVisible = true;
			cardFour.IsVisible = true;
			cardDesc.IsVisible = true;
			cardHolder.IsVisible = true;
			cardCVV.IsVisible = true;
			expiryMonth.IsVisible = true;
			expiryYear.IsVisible = true;

			cardDescription.IsVisible = true;
			cardHolderLabel.IsVisible = true;
			cardNumber.IsVisible = true;
			expiry.IsVisible = true;
			expiryMonthLabel.IsVisible = true;
			expiryYearLabel.IsVisible = true;
			cvv.IsVisible = true;

			returnButton.enable ();
			confirmButton.enable ();
            loadingIndicator.IsRunning = false;
            statusLabel.IsVisible = false;
		}

		/// <summary>
		/// All popups must be removed first, or the billing popup would be pushed on top of this
		/// one.
		/// </summary>
		private async Task billingInput()
		{
			await Navigation.PopAllPopupAsync (); //must clear current popup above
			PopupBillingInput newPopup = new PopupBillingInput (card);
			await Navigation.PushPopupAsync(newPopup); 
		}

		private async void ReturnButton_Clicked(object sender, EventArgs e)
		{
			// The closed message is sent before the popups are removed here, while a successful
			// confirm sends it after removing them.
			MessagingCenter.Send<App>((App)Application.Current, "PayInputClosed");
            await Navigation.PopAllPopupAsync();
		}

		/// <summary>
		/// hideUI runs first so the buttons are disabled before any awaited work, and each branch
		/// that does not close the popup calls showUI again.
		/// </summary>
		private async void ConfirmButton_Clicked(object sender, EventArgs e)
		{
			hideUI ();
			if (checkInput())
			{
				if (await registerCustomer ())
				{
                    // The success alert is queued on the main thread without waiting for it, so
                    // the popups are removed and the message is sent while the alert is still
                    // showing.
                    Device.BeginInvokeOnMainThread (async () => 
                        {
                            await Utility.PopupAlert("Card Saved", "Your new payment method has been saved succesfully.", "Ok");
                        });

                    await Navigation.PopAllPopupAsync();
                    MessagingCenter.Send<App>((App)Application.Current, "PayInputClosed");

                    if (loadUserDetails)
                    {
                        // Replacing MainPage drops the whole current page stack in favour of the
                        // user details form.
                        Application.Current.MainPage = new FormUserDetails();
                    }
				}
				else
				{
					Device.BeginInvokeOnMainThread (async () =>
						{
							await Utility.PopupAlert("Card Error", "Unable to save payment method. Are you connected to the internet?", "Ok");
						});
					showUI ();
				}

			}
			else
			{
				showUI ();
			}
		}

		/// <summary>
		/// Runs the checks in a fixed order (month, year, expiry in the future, card number, CVV,
		/// description, holder) and returns false at the first failure. The alerts are queued
		/// without waiting, so false comes back at once.
		/// </summary>
		private bool checkInput()
		{
			int convertable = 0;
			// Shown through the status label that hideUI has just made visible.
			statusText.BoundString = T.translate("Validating Card Details");

			//check all input is valid
			if ((!int.TryParse (expiryMonth.Text, out convertable)) || (convertable < 1 || convertable > 12))
			{
				Device.BeginInvokeOnMainThread (async () =>
					{
						await Utility.PopupAlert("Card Error", "Please enter a valid expiry month (MM)", "Ok");
					});
				return false;
			}
			else if (!int.TryParse (expiryYear.Text, out convertable))
			{
				Device.BeginInvokeOnMainThread (async () =>
					{
						await Utility.PopupAlert("Card Error", "Please enter a valid expiry year (YY)", "Ok");
					});
				return false;
			}
			else
			{
				// convertable now holds the year from the second TryParse, so YY is read as 2000
				// plus its value, and the month is parsed again from its entry.
				DateTime expire = new DateTime(convertable + 2000, int.Parse(expiryMonth.Text), 1);
				// Moving to day 1 of the next month and going back one day gives the last day of
				// the expiry month; month 12 rolls over to January of the next year and steps back
				// to 31 December.
				expire = expire.AddMonths(1);

				// A card counts as expired once the last day of its month is at or before the
				// current local time, so a card that runs out today is rejected as well.
				if (expire.AddDays(-1) <= DateTime.Now)
				{
					Device.BeginInvokeOnMainThread (async () =>
						{
							await Utility.PopupAlert("Card Error", "Expiry date must be in the future", "Ok");
						});
					return false;
				}
			}

			// Each of the four boxes must hold exactly 4 characters, giving the 16 digits the
			// message asks for; an empty box fails too.
			if ((cardOne.Text == null || cardOne.Text.Length != 4)||
			    (cardTwo.Text == null || cardTwo.Text.Length != 4)||
			    (cardThree.Text == null || cardThree.Text.Length != 4)||
			    (cardFour.Text == null || cardFour.Text.Length != 4))
			{
				Device.BeginInvokeOnMainThread (async () =>
					{
						await Utility.PopupAlert("Card Error", "Please enter a valid 16 digit card number", "Ok");
					});
				return false;
			}
			else if (cardCVV.Text != null && int.TryParse (cardCVV.Text, out convertable))
			{
				if (cardCVV.Text.Length < 3 || cardCVV.Text.Length > 4)
				{
					Device.BeginInvokeOnMainThread (async () =>
						{
							await Utility.PopupAlert("Card Error", "Please enter a valid CVV/CVC", "Ok");
						});
					return false;
				}
			}
			else
			{
				Device.BeginInvokeOnMainThread (async () =>
					{
						await Utility.PopupAlert("Card Error", "Please enter a valid CVV/CVC", "Ok");
					});
				return false;
			}

			// Requires at least four characters, and CardDesc_TextChanged already caps the
			// description at 50.
			if (cardDesc.Text == null || cardDesc.Text.Length < 4)
			{
				Device.BeginInvokeOnMainThread (async () =>
					{
						await Utility.PopupAlert("Card Error", "Please enter a description for your card to help identify it", "Ok");
					});
				return false;
			}

			// An empty or null holder name fails; any other text, spaces included, passes.
			if (cardHolder.Text == null || cardHolder.Text == string.Empty)
			{
				Device.BeginInvokeOnMainThread (async () =>
					{
						await Utility.PopupAlert("Card Error", "Please enter the full name of the card holder", "Ok");
					});
				return false;
			}

			return true;
		}

		/// <summary>
		/// Copies the validated entries into the card model, asks the Stripe manager for a token
		/// for it and, only when a token comes back, saves the payment method; a null token returns
		/// false with nothing sent to the server.
		/// </summary>
		private async Task<bool> registerCustomer()
		{
			card.name = cardDesc.Text;
			card.holder = cardHolder.Text;
			// Four boxes of four characters, as checkInput requires, give a 16-character number.
			card.number = cardOne.Text + cardTwo.Text + cardThree.Text + cardFour.Text;
			card.expiryMonth= expiryMonth.Text; 
			card.expiryYear = expiryYear.Text; 
			card.cvv = cardCVV.Text;

			string token = "";
			statusText.BoundString = T.translate("Registering new payment method.");

			token = await DependencyService.Get<IStripeManager>().getCardToken (card);
			if (token != null)
			{
				statusText.BoundString = T.translate("Confirming changes to account, please wait.");
				// Stored in the field because savePayMethod takes no arguments and reads the token
				// from there.
				cardToken = token;
				return await savePayMethod ();
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// Returns the result of the add or edit call, or false when no usable token is stored; the
		/// expiry is worked out again from the entries in the same way as in checkInput.
		/// </summary>
		private async Task<bool> savePayMethod()
		{
			if (cardToken != null && cardToken != string.Empty)
			{
                DateTime expire = new DateTime(int.Parse(expiryYear.Text) + 2000, int.Parse(expiryMonth.Text), 1);

                expire = expire.AddMonths(1);

                // For expiry month 12 this steps back from January of the next year to 31
                // December.
                DateTime expirelastDayOfMonth = expire.AddDays(-1);

                // The expiry and added dates use DateTime.ToString, so their text follows the
                // device's current culture format; every method saved here is sent as primary.
                var payment = new PayMethodModel{ 
					name = cardHolder.Text, token = cardToken, expire = expirelastDayOfMonth.ToString(),
					dateAdded = DateTime.Now.ToString (), isPrimary = "1", description = cardDesc.Text, stid = stid.ToString()};

				if (cardUpdate)
				{
					return await EoRestController.editPayMethod (payment);
				}
				else
				{
					return await EoRestController.addPayMethod (payment);
				}
			}

			return false; //if not card token then failure
		}

		/// <summary>
		/// Returning false keeps the popup open when the user taps outside it, so it closes only
		/// through Cancel or a successful Confirm.
		/// </summary>
		protected override bool OnBackgroundClicked()
		{
			return false;
		}
	}
}
