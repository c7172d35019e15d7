/*
 * Shows the terms page from a web address in a popup and records whether the user accepts them.
 * The constructor hides the web view at zero size behind a running loading spinner and disables
 * both buttons. The first Navigated event reveals the page, stops the spinner and enables the
 * buttons. Accept or Decline writes App.acceptedTerms and closes every popup, and only Accept then
 * tells the sign-up form to re-check the terms.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;
using System;

namespace elbeNia
{
	/// <summary>
	/// Terms popup. Accept and Decline stay disabled until the web page first finishes navigating,
	/// and Accept stays so when the page failed to load.
	/// </summary>
	class PopupTandC : PopupPage
	{
		private FormSignUp signUpForm;
		private ActivityIndicator loadingIndicator;
		WebView agreement;
		AbsoluteLayout popupContent;
		AbsoluteLayout frameContainer;
		ImageButton accept;
		ImageButton decline;

		/// <summary>
		/// The sign-up form reference is kept so Accept can call back into it after the popup
		/// closes.
		/// </summary>
		public PopupTandC (FormSignUp fsu)
		{
			signUpForm = fsu;

			popupContent = new AbsoluteLayout {
				Padding = 2
			};
		
			var mainLabel = new Label {
				Text = T.translate("Please read the Terms and Conditions"),
				FontSize = 16,
				FontFamily = App.ralewayMedium,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			};
			AbsoluteLayout.SetLayoutBounds (mainLabel, new Rectangle (0.5, 0.0, 0.85, 0.16));
			AbsoluteLayout.SetLayoutFlags (mainLabel, AbsoluteLayoutFlags.All);
			// The heading text shrinks from 16 to 14 on iOS.
			if (Device.OS == TargetPlatform.iOS) {
				mainLabel.FontSize = 14;
			}
			popupContent.Children.Add (mainLabel);

			loadingIndicator = new ActivityIndicator ();
			loadingIndicator.Color = new Color(0.36, 0.437, 0.835, 1);
			AbsoluteLayout.SetLayoutBounds (loadingIndicator, new Rectangle (0.5, 0.5, 0.15, 0.15));
			AbsoluteLayout.SetLayoutFlags (loadingIndicator, AbsoluteLayoutFlags.All);
			popupContent.Children.Add (loadingIndicator);
			loadingIndicator.IsRunning = true;

			agreement = new WebView {
				Source = "http://www.provider.example/Home/Terms"
			};
			// Zero width and height keep the web view out of sight while it loads, leaving only
			// the spinner visible.
			AbsoluteLayout.SetLayoutBounds (agreement, new Rectangle (0, 0, 0, 0));
			AbsoluteLayout.SetLayoutFlags (agreement, AbsoluteLayoutFlags.All);
			popupContent.Children.Add (agreement);
			agreement.Navigated += Agreement_Navigated;

			// With proportional x, 0.94 pushes Accept to the right edge and 0.06 pushes Decline to
			// the left; each is 48% wide, so they nearly meet in the middle.
			accept = new ImageButton ("button_frame.png", T.translate("Accept"), new Rectangle (0.94, 0.99, 0.48, 0.14), popupContent);
			accept.Clicked += Accept_Clicked;

			decline = new ImageButton ("button_frame.png", T.translate("Decline"), new Rectangle (0.06, 0.99, 0.48, 0.14), popupContent);
			decline.Clicked += Decline_Clicked;

			frameContainer = new AbsoluteLayout () {
				Padding = 2
			};
			Frame borderFrame = new Frame {
				Content = popupContent,
				Padding = 0
			};
			AbsoluteLayout.SetLayoutBounds (borderFrame, new Rectangle (0.5, 0.5, 0.96, 0.84));
			AbsoluteLayout.SetLayoutFlags (borderFrame, AbsoluteLayoutFlags.All);
			frameContainer.Children.Add (borderFrame);
			// Disabled before the page becomes Content, so neither button can be tapped before the
			// first navigation finishes.
			decline.disable ();
			accept.disable ();
			this.Content = frameContainer;



		}

		void Agreement_Navigated (object sender, WebNavigatedEventArgs e)
		{
			// Unsubscribing first means only the first navigation counts; later navigations inside
			// the page, such as following links, do not re-run this handler.
			agreement.Navigated -= Agreement_Navigated;
			// The button, layout and spinner updates are posted to the main thread because they
			// touch UI elements.
			Device.BeginInvokeOnMainThread (() => {
				decline.enable ();
				// A page that failed to load can only be declined.
				if (e.Result == WebNavigationResult.Success) {
					accept.enable ();
				}

				// Grows the web view from zero to 96% by 76%, centred horizontally and at y 0.44,
				// between the heading and the buttons.
				AbsoluteLayout.SetLayoutBounds (agreement, new Rectangle (0.5, 0.44, 0.96, 0.76));
				this.Content = frameContainer;
				loadingIndicator.IsRunning = false;
			});
		}

		/// <summary>
		/// The order matters: the flag is set before the popups close, and CheckTandC runs only
		/// after the close has finished.
		/// </summary>
		async void Accept_Clicked (object sender, EventArgs e)
		{
			App.acceptedTerms = true;
			await Navigation.PopAllPopupAsync (true);
			signUpForm.CheckTandC ();
		}

		async void Decline_Clicked (object sender, EventArgs e)
		{
			// Decline closes the popups without calling back into the sign-up form.
			App.acceptedTerms = false;
			await Navigation.PopAllPopupAsync (true);
		}

	}
}
