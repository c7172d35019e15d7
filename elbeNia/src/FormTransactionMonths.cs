/*
 * Registration page: five entries copy their text into the static details struct as the user
 * types, and Register, once App.acceptedTerms and App.acceptedPP are both true, validates details
 * through checkInputs and sends them to EoRestController.register. Validation failures and server
 * messages appear in one label bound to the static statusText, while loadingIndicator spins around
 * the request. A "SUCCESS" reply shows an alert, stores the email in App.savedEmail and swaps the
 * main page for FormSignIn. The constructor sets App.acceptedTerms to false, so Register does
 * nothing until it is set again; CheckTandC re-runs the same handler.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace elbeNia
{
	class FormTransactionMonths : ContentPage
	{
		/// <summary>
		/// A struct, so assignments such as details.firstName = ... write straight into the static
		/// field; copying details into a local and changing the copy would leave the field
		/// untouched.
		/// </summary>
		public struct UserDetails
		{
			public string firstName;
			public string lastName;
			public string email;
			public string password;
			public string confirmPassword;
		}
		/// <summary>
		/// Static, so values survive after this page is closed; each new instance empties it, as
		/// its entries start empty.
		/// </summary>
		public static UserDetails details;
		/// <summary>
		/// Static like details and replaced by each constructor; the newest page's label binds to
		/// the new binder, while a page built earlier keeps the old one.
		/// </summary>
		static StringBinder statusText;

		ActivityIndicator loadingIndicator;
		public FormTransactionMonths()
		{
			// Cleared on every new page, so Register_Clicked, which checks this flag first,
			// returns silently until the flag is set true again.
			App.acceptedTerms = false;
			details = new UserDetails();
			statusText = new StringBinder();
			var mainLayout = new AbsoluteLayout()
			{
				BackgroundColor = Color.White,
				Padding = 2
			};
			var statusLabel = new Label
			{
				TextColor = Color.Black,
				FontSize = 16,
				BindingContext = statusText,
				FontFamily = App.ralewayLight,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			};
			statusLabel.SetBinding(Label.TextProperty, "BoundString");
			// With AbsoluteLayoutFlags.All every value is proportional: 0.8 wide and 0.3 high,
			// with x 0.5 centring it; the entries below step y from 0.1 to 0.5, each 0.9 wide and
			// 0.1 high.
			AbsoluteLayout.SetLayoutBounds(statusLabel, new Rectangle(0.5, 0.81, 0.8, 0.3));
			AbsoluteLayout.SetLayoutFlags(statusLabel, AbsoluteLayoutFlags.All);
			mainLayout.Children.Add(statusLabel);

			var firstName = new Entry
			{
				Placeholder = T.translate("First Name"),
				FontFamily = App.ralewayLight,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
			};
			firstName.TextChanged += FirstName_TextChanged;
			AbsoluteLayout.SetLayoutBounds(firstName, new Rectangle(0.5, 0.1, 0.9, 0.1));
			AbsoluteLayout.SetLayoutFlags(firstName, AbsoluteLayoutFlags.All);
			mainLayout.Children.Add(firstName);

			var lastName = new Entry
			{
				Placeholder = T.translate("Last Name"),
				FontFamily = App.ralewayLight,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
			};
			lastName.TextChanged += LastName_TextChanged;
			AbsoluteLayout.SetLayoutBounds(lastName, new Rectangle(0.5, 0.2, 0.9, 0.1));
			AbsoluteLayout.SetLayoutFlags(lastName, AbsoluteLayoutFlags.All);
			mainLayout.Children.Add(lastName);

			var username = new Entry
			{
				Placeholder = T.translate("Email"),
				FontFamily = App.ralewayLight,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
			};
			username.TextChanged += Username_TextChanged;
			AbsoluteLayout.SetLayoutBounds(username, new Rectangle(0.5, 0.3, 0.9, 0.1));
			AbsoluteLayout.SetLayoutFlags(username, AbsoluteLayoutFlags.All);
			// The TextChanged handler is attached before Text is set, so the prefilled address
			// also reaches details.email; setting Text first would leave details.email null until
			// the user edits the field.
			if (App.savedEmail != string.Empty)
			{
				username.Text = App.savedEmail;
			}
			mainLayout.Children.Add(username);

			var password = new Entry
			{
				Placeholder = T.translate("Password"),
				FontFamily = App.ralewayLight,
				IsPassword = true,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
			};
			password.TextChanged += Password_TextChanged;
			AbsoluteLayout.SetLayoutBounds(password, new Rectangle(0.5, 0.4, 0.9, 0.1));
			AbsoluteLayout.SetLayoutFlags(password, AbsoluteLayoutFlags.All);
			mainLayout.Children.Add(password);

			var confirmPassword = new Entry
			{
				Placeholder = T.translate("Confirm Password"),
				FontFamily = App.ralewayLight,
				IsPassword = true,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
			};
			confirmPassword.TextChanged += ConfirmPassword_TextChanged;
			AbsoluteLayout.SetLayoutBounds(confirmPassword, new Rectangle(0.5, 0.5, 0.9, 0.1));
			AbsoluteLayout.SetLayoutFlags(confirmPassword, AbsoluteLayoutFlags.All);
			mainLayout.Children.Add(confirmPassword);

			// Load spinner
			loadingIndicator = new ActivityIndicator();
			loadingIndicator.Color = new Color(0.36, 0.437, 0.835, 1);
			AbsoluteLayout.SetLayoutBounds(loadingIndicator, new Rectangle(0.5, 0.66, 0.15, 0.15));
			AbsoluteLayout.SetLayoutFlags(loadingIndicator, AbsoluteLayoutFlags.All);
			mainLayout.Children.Add(loadingIndicator);

			// Button for registering using email and password
			var registerButton = new ImageButton("button_frame.png", T.translate("Register"), new Rectangle(0.94, 0.9, 0.48, 0.14), mainLayout);
			registerButton.Clicked += Register_Clicked;
			// Button to return to login screen
			new ImageButton("button_frame.png", T.translate("Sign In"), new Rectangle(0.06, 0.9, 0.48, 0.14), mainLayout).Clicked += SignIn_Clicked;
			
			// registerButton is added again here after the ImageButton constructor was given
			// mainLayout.
			mainLayout.Children.Add(registerButton);
			// Passed by ref, so the helper may replace mainLayout; Content is assigned afterwards
			// so it takes whatever layout comes back.
			Utility.AddGradientBar(ref mainLayout);
			Content = mainLayout;
		}
		/// <summary>
		/// The five handlers are static and cast sender to Entry, so they work only on Entry
		/// controls; any other sender throws InvalidCastException.
		/// </summary>
		static void FirstName_TextChanged(object sender, EventArgs e)
		{
			FormTransactionMonths.details.firstName = ((Entry)sender).Text;
		}

		static void LastName_TextChanged(object sender, EventArgs e)
		{
			FormTransactionMonths.details.lastName = ((Entry)sender).Text;
		}

		static void Username_TextChanged(object sender, EventArgs e)
		{
			FormTransactionMonths.details.email = ((Entry)sender).Text;
		}

		static void Password_TextChanged(object sender, EventArgs e)
		{
			FormTransactionMonths.details.password = ((Entry)sender).Text;
		}
		static void ConfirmPassword_TextChanged(object sender, EventArgs e)
		{
			FormTransactionMonths.details.confirmPassword = ((Entry)sender).Text;
		}
		/// <summary>
		/// Re-runs the register click with a dummy sender and arguments, which the handler never
		/// reads; since Register_Clicked is async void, this returns once the handler first awaits.
		/// </summary>
		public void CheckTandC()
		{
			Register_Clicked(new object(), new EventArgs());
		}
		/// <summary>
		/// Checks run in a fixed order and stop at the first failure, so one message shows at a
		/// time. Example: email "a@bc" passes (length 4, has '@'); password "abcdefgh" passes
		/// length and lower-case but fails the upper-case check.
		/// </summary>
		bool checkInputs()
		{
			if (!Utility.IsOnline())
			{
				statusText.BoundString = T.translate("No internet connection detected - an internet connection is required to register with this service");
				return false;
			}
            // The check rejects null or empty only, so a name of spaces passes.
            if (details.firstName == null || details.firstName == string.Empty)
            {
                statusText.BoundString = T.translate("Please enter your first name");
                return false;
            }
            if (details.lastName == null || details.lastName == string.Empty)
            {
                statusText.BoundString = T.translate("Please enter your last name");
                return false;
            }
            if (details.email == null || details.email.Length < 4 || !details.email.Contains("@"))
            {
                statusText.BoundString = T.translate("Please enter a valid email address");
                return false;
            }
            if (details.password == null || details.password.Length < 8)
            {
                statusText.BoundString = T.translate("Password must be at least 8 characters long");
                return false;
            }

            // Do a simple, low security check for password strength
            if (!Regex.IsMatch(details.password, @"[a-z]"))
            {
                statusText.BoundString = T.translate("Password must contain at least one lower-case character");
                return false;
            }
            if (!Regex.IsMatch(details.password, @"[A-Z]"))
            {
                statusText.BoundString = T.translate("Password must contain at least one upper-case character");
                return false;
            }
            if (!Regex.IsMatch(details.password, @"[0-9]"))
            {
                statusText.BoundString = T.translate("Password must contain at least one number");
                return false;
            }

            // String inequality here is ordinal, so the confirmation must match case and every
            // character exactly.
            if (details.confirmPassword == null || details.password != details.confirmPassword)
            {
                statusText.BoundString = T.translate("Password and confirm password do not match");
                return false;
            }
			return true;
		}
		/// <summary>
		/// With either flag false nothing happens, not even a message. Otherwise the spinner starts
		/// before validation and is stopped on both paths: after a failed check or after the reply
		/// is handled.
		/// </summary>
		async void Register_Clicked(object sender, EventArgs e)
		{
			if (App.acceptedTerms)
			{
				if (App.acceptedPP)
				{
					Device.BeginInvokeOnMainThread(() =>
					{
						loadingIndicator.IsRunning = true;
					});
					if (checkInputs())
					{
						// Start the async registration event
						statusText.BoundString = T.translate("Creating Account...");
						// The continuation runs off the UI thread, so the status text, navigation
						// and the spinner go through BeginInvokeOnMainThread.
						await EoRestController.register(details.firstName, details.lastName, details.email, details.password, details.confirmPassword).ContinueWith(t =>
						{
							// Replies drive the outcome: "SUCCESS", "ERROR", or text containing
							// "FAILED" whose segment after the first '#' is shown as is, e.g.
							// "FAILED#Email in use" shows "Email in use". Any other reply leaves
							// the status text unchanged.
							if (t.Result == "SUCCESS")
							{
								Device.BeginInvokeOnMainThread(async () =>
								{
									await Utility.PopupAlert("Registration Complete", "Please verify your email address and sign in.", "OK", true).ContinueWith(subT =>
									{
										Device.BeginInvokeOnMainThread(() =>
										{
											// The constructor prefills the email entry from
											// App.savedEmail, so the address carries over to the
											// next registration page built; clearing acceptedTerms
											// blocks another registration until it is set again.
											App.savedEmail = details.email;
											App.acceptedTerms = false;
											Application.Current.MainPage = new FormSignIn();
										});
									});
								});
							}
							else if (t.Result == "ERROR")
							{
								Device.BeginInvokeOnMainThread(() =>
								{
									statusText.BoundString = T.translate("An unknown error occurred");
								});
							}
							else if (t.Result.Contains("FAILED"))
							{
								string message = t.Result.Split('#')[1];
								Device.BeginInvokeOnMainThread(() =>
								{
									statusText.BoundString = message;
								});
							}
							// Queued after each branch's own dispatch, so the spinner stops for
							// every reply, on success even before the alert is dismissed.
							Device.BeginInvokeOnMainThread(() =>
							{
								loadingIndicator.IsRunning = false;
							});
						});
					}
					else
					{
						Device.BeginInvokeOnMainThread(() =>
						{
							loadingIndicator.IsRunning = false;
						});
					}
				}
			}
		}
		static void SignIn_Clicked(object sender, EventArgs e)
		{
			Application.Current.MainPage = new FormSignIn();
		}
	}
}
