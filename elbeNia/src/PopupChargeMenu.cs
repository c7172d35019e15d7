/*
 * Builds a modal popup menu of tappable labels for a charging session: pausing or resuming the
 * charge, force-unlocking the cable, reporting a fault, opening legal and web pages, signing out
 * and closing. Each handler that changes the session first asks a yes/no question, then calls the
 * REST controller, then shows an alert, posting each UI step back onto the main thread. The pause
 * label's text is both what it shows and the menu's state: TogglePause_Clicked picks the action by
 * comparing that text, and the two timer methods rewrite it through the bound StringBinder,
 * counting down for about a minute before showing the next action.
 */
using System;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;

namespace elbeNia
{
	class PopupChargeMenu : PopupPage
	{
		/// <summary>
		/// Seconds left in the countdown shared by StartChargeTimer and StopChargeTimer; either
		/// method resets it to 60, and the timer ends once it drops below zero.
		/// </summary>
		private int pressTimer;
		/// <summary>
		/// Binding source for the pause label; TogglePause_Clicked reads its BoundString to decide
		/// between pausing and resuming, so it holds the menu's pause state.
		/// </summary>
		private StringBinder pauseMenuOption;
		private StringBinder unlockMenuOption;

		// The constructor
		public PopupChargeMenu()
		{
			pauseMenuOption = new StringBinder();
			unlockMenuOption = new StringBinder();

			StackLayout StackMenu = new StackLayout { Margin = 20, Spacing = 14, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };

			Label PauseCharge = new Label { BindingContext = pauseMenuOption, FontSize = 16, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
			// Binding to BoundString lets the timers change the label text later without holding a
			// reference to the label.
			PauseCharge.SetBinding(Label.TextProperty, "BoundString");
			// The initial text is also the initial state, so the first tap offers to pause.
			pauseMenuOption.BoundString = T.translate("Pause Charge");

			Label UnlockCable = new Label { BindingContext = unlockMenuOption, FontSize = 16, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
			UnlockCable.SetBinding(Label.TextProperty, "BoundString");
			unlockMenuOption.BoundString = T.translate("Unlock Cable");

			Label ReportFault = new Label { Text = T.translate("Report Fault"), FontSize = 16, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
			Label Legal = new Label { Text = T.translate("Terms and Conditions"), FontSize = 16, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
			Label PrivacyPolicy = new Label { Text = T.translate("Privacy Policy"), FontSize = 16, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
			Label EoWeb = new Label { Text = T.translate("Visit garraLin.com"), FontSize = 16, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
			Label SignOut = new Label { Text = T.translate("Sign Out"), FontSize = 16, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
			Label Close = new Label { Text = T.translate("Close"), FontSize = 16, TextColor = new Color(0.1, 0.1, 1), FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };

			StackMenu.Children.Add(PauseCharge);
			// Gray separators are 70% of the screen wide and 0.0001 of its height, e.g. 0.08 units
			// on an 800-unit-tall screen, so each draws as a hairline between entries.
			StackMenu.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
			StackMenu.Children.Add(UnlockCable);
			StackMenu.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
			StackMenu.Children.Add(ReportFault);
			StackMenu.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
			StackMenu.Children.Add(Legal);
			StackMenu.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
			StackMenu.Children.Add(PrivacyPolicy);
			StackMenu.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
			StackMenu.Children.Add(EoWeb);
			StackMenu.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
			StackMenu.Children.Add(SignOut);
			StackMenu.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
			StackMenu.Children.Add(Close);

			// Setup tap gesture
			ReportFault.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					ReportFault_Clicked();
				})
			});
			Legal.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					Legal_Clicked();
				})
			});
			PrivacyPolicy.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					PrivacyPolicy_Clicked();
				})
			});
			EoWeb.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					EoWeb_Clicked();
				})
			});
			PauseCharge.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					TogglePause_Clicked();
				})
			});
			UnlockCable.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					UnlockCable_Clicked();
				})
			});
			SignOut.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					SignOut_Clicked();
				})
			});
			Close.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					Close_Clicked();
				})
			});

			// Finally create full stacklayout and frame
			var PopupLayout = new AbsoluteLayout { Padding = 2 };
			var frame = new Frame { Content = StackMenu, VerticalOptions = LayoutOptions.Center, Padding = 0 };
			// With AbsoluteLayoutFlags.All every value is proportional: the frame is centred at
			// (.5, .5) and takes 80% of the popup's width and 88% of its height.
			AbsoluteLayout.SetLayoutBounds(frame, new Rectangle(.5, .5, .8, .88));
			AbsoluteLayout.SetLayoutFlags(frame, AbsoluteLayoutFlags.All);
			PopupLayout.Children.Add(frame);

			// Set page content
			Content = PopupLayout;
		}

		// Report a fault via email
		private void ReportFault_Clicked()
		{
			// Hands a mailto URI to the platform, which opens the device's mail app; nothing is
			// awaited or checked here.
			Device.OpenUri(new Uri("mailto:faults@garralin.example"));
		}
		private void SignOut_Clicked()
		{
			Device.BeginInvokeOnMainThread(async () =>
			{
				// The dialog's bool result is true when the user picks Yes; the continuation runs
				// only after the dialog closes.
				await Utility.PopupYesNo(
				"Sign Out",
				"Would you like to sign out?",
				"Yes",
				"No",
				true
				).ContinueWith(t =>
				{
					// If the user selected yes
					if (t.Result)
					{
						// Sign-out happens before the popups close and only on Yes; No leaves the
						// menu open.
						Utility.logout();
						// The continuation may not run on the UI thread, so the popups are closed
						// there, as the alerts in the other handlers are shown.
						Device.BeginInvokeOnMainThread(async () =>
						{
							await Navigation.PopAllPopupAsync(true);
						});
					}
				});
			});
		}

		private void Legal_Clicked()
		{
			Device.OpenUri(new Uri("https://www.garralin.example/terms-conditions/"));
		}
		private void PrivacyPolicy_Clicked()
		{
			Device.OpenUri(new Uri("https://www.garralin.example/privacy-policy/"));
		}
		private void EoWeb_Clicked()
		{
			// Open the main website
			Device.OpenUri(new Uri("http://garralin.example/"));
		}
		private void TogglePause_Clicked()
		{
			// Compares translated strings, so the check holds in any language as long as
			// T.translate returns the same text on each call. While a countdown shows "Waiting N",
			// neither branch matches and the tap does nothing, which is how the timers block
			// repeat requests.
			if (pauseMenuOption.BoundString == T.translate("Pause Charge"))
			{
				PauseCharge();
			}
			else if (pauseMenuOption.BoundString == T.translate("Resume Charge"))
			{
				ResumeCharge();
			}
		}
		private void UnlockCable_Clicked()
		{
			// Force unlock leaves the pause label and the timers untouched; only the alerts report
			// the outcome.
			Device.BeginInvokeOnMainThread(async () =>
			{
				await Utility.PopupYesNo(
				"Unlock Cable",
				"Under normal operation, your charging session will end when you unplug the charger. Would you like to force unlock the cable?",
				"Yes",
				"No",
				true
				).ContinueWith(async t =>
				{
					// If the user selected yes
					if (t.Result)
					{
						// The bool result of unlockCable picks the success or failure alert; both
						// are posted back to the main thread because this continuation may run off
						// the UI thread.
						await EoRestController.unlockCable().ContinueWith(
							subT =>
							{
								// If unlockCable succeeded
								if (subT.Result)
								{
									Device.BeginInvokeOnMainThread(async () =>
									{
										await Utility.PopupAlert(
										"Cable Unlocked",
										"The cable has been unlocked successfully.",
										"OK",
										true
										);
									});
								}
								else
								{
									// Alert
									Device.BeginInvokeOnMainThread(async () =>
									{
										await Utility.PopupAlert(
										"Unable to Unlock",
										"Unable to unlock the cable at this time. Please check your internet connection and try again.",
										"OK",
										true
										);
									});
								}
							});
					}
				});
			});
		}
		private async void Close_Clicked()
		{
			// Pops every popup on the stack, not only this one, with animation.
			await Navigation.PopAllPopupAsync(true);
		}

		/// <summary>
		/// The user is not allowed to close the popup box by clicking outside it
		/// </summary>
		protected override bool OnBackgroundClicked()
		{
			return false;
		}

		/// <summary>
		/// Called after a successful resume: it blocks the pause label for about 60 seconds, then
		/// restores "Pause Charge" so pausing is offered again.
		/// </summary>
		public void StopChargeTimer()
		{
			// Disable buttons to prevent the user from sending requests too fast
			Device.BeginInvokeOnMainThread(() =>
			{
				pressTimer = 60;
				pauseMenuOption.BoundString = string.Format(T.translate("Waiting {0}"), pressTimer);

				// Count down and reactivate after 60 seconds
				Device.StartTimer(TimeSpan.FromSeconds(1), () =>
				{
					// Trace: pressTimer starts at 60 and the label reads "Waiting 60"; tick 1
					// shows "Waiting 60" and leaves 59, tick 60 shows "Waiting 1" and leaves 0,
					// and tick 61 sets "Pause Charge" and leaves -1, so the label is usable again
					// about a minute later.
					Device.BeginInvokeOnMainThread(() =>
					{
						if (pressTimer > 0)
						{
							pauseMenuOption.BoundString = string.Format(T.translate("Waiting {0}"), pressTimer);
							pressTimer--;
						}
						else
						{
							pauseMenuOption.BoundString = T.translate("Pause Charge");
							pressTimer--;
						}
					});

					// Return true to repeat counting, false to stop timer
					return pressTimer > -1;
				});
			});
		}

		/// <summary>
		/// Called after a successful pause: the same countdown as StopChargeTimer, but it ends on
		/// "Resume Charge", so the next tap offers to resume.
		/// </summary>
		public void StartChargeTimer()
		{
			// Disable buttons to prevent the user from sending requests too fast
			Device.BeginInvokeOnMainThread(() =>
			{
				// Both timer methods write this one field, so a countdown started while another is
				// still running changes the count the other one reads.
				pressTimer = 60;
				pauseMenuOption.BoundString = string.Format(T.translate("Waiting {0}"), pressTimer);

				// Count down and reactivate after 60 seconds
				Device.StartTimer(TimeSpan.FromSeconds(1), () =>
				{
					Device.BeginInvokeOnMainThread(() =>
					{
						if (pressTimer > 0)
						{
							pauseMenuOption.BoundString = string.Format(T.translate("Waiting {0}"), pressTimer);
							pressTimer--;
						}
						else
						{
							pauseMenuOption.BoundString = T.translate("Resume Charge");
							pressTimer--;
						}
					});

					// Return true to repeat counting, false to stop timer
					return pressTimer > -1;
				});
			});
		}
		/// <summary>
		/// Confirm, call the server, then alert; the label stays "Pause Charge" when the user
		/// answers No or the request fails, so the user can try again.
		/// </summary>
		private void PauseCharge()
		{
			// Ask to pause
			Device.BeginInvokeOnMainThread(async () =>
			{
				await Utility.PopupYesNo(
				"Pause Charge",
				"Would you like to pause charging?",
				"Yes",
				"No",
				true
				).ContinueWith(async t =>
				{
					// If the user selected yes
					if (t.Result)
					{
						// stopSession is what pauses the charge; its bool result chooses between
						// the success and failure alerts.
						await EoRestController.stopSession().ContinueWith(
							subT =>
							{
								// If pause succeeded
								if (subT.Result)
								{
									Device.BeginInvokeOnMainThread(async () =>
									{
										// The countdown starts only after the user dismisses this
										// alert, because the await holds back the rest of the
										// lambda.
										await Utility.PopupAlert(
										"Charging Paused",
										"Charging has been paused. Please unplug your vehicle to end your session.",
										"OK",
										true
										);

										// Start timer after alert
										StartChargeTimer();
									});
								}
								else
								{
									// If pause failed alert
									Device.BeginInvokeOnMainThread(async () =>
									{
										await Utility.PopupAlert(
										"Unable to Pause",
										"Unable to pause charging at this time. Please check your internet connection and try again.",
										"OK",
										true
										);
									});
								}
							});
					}
				});
			});
		}
		/// <summary>
		/// Mirrors PauseCharge: the label stays "Resume Charge" on No or on failure, so resuming
		/// can be retried.
		/// </summary>
		private void ResumeCharge()
		{
			// Ask to resume
			Device.BeginInvokeOnMainThread(async () =>
			{
				await Utility.PopupYesNo(
				"Resume Charge",
				"Would you like to resume charging?",
				"Yes",
				"No",
				true
				).ContinueWith(async t =>
				{
					// If the user selected yes
					if (t.Result)
					{
						// resumeSession restarts charging; on success the label is locked again
						// through StopChargeTimer, which ends on "Pause Charge".
						await EoRestController.resumeSession().ContinueWith(
							subT =>
							{
								// If resume succeeded
								if (subT.Result)
								{
									Device.BeginInvokeOnMainThread(async () =>
									{
										// As in PauseCharge, the countdown waits until this alert
										// is dismissed.
										await Utility.PopupAlert(
										"Charging Resumed",
										"Charging has resumed successfully.",
										"OK",
										true
										);

										// Start timer after alert, allow some time to pass before pausing is enabled again
										StopChargeTimer();
									});
								}
								else
								{
									// If resume failed alert
									Device.BeginInvokeOnMainThread(async () =>
									{
										await Utility.PopupAlert(
										"Unable to Resume",
										"Unable to resume charging at this time. Please check your internet connection and try again.",
										"OK",
										true
										);
									});
								}
							});
					}
				});
			});
		}
	}
}
