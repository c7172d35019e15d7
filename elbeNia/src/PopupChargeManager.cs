/*
 * Popup offering three session actions: unlock the cable, pause charging and resume charging.
 * Pause and resume share one position, and only one is visible, starting with pause; each action
 * asks a yes/no question, calls EoRestController and reports the result in an alert. A successful
 * pause hides pause, shows resume and disables it for a 60-second countdown through
 * StartChargeTimer, and a successful resume does the reverse with StopChargeTimer. Tapping the
 * page-sized background button closes all open popups.
 */
using System;
using System.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace elbeNia
{
	class PopupChargeManager : PopupPage
	{
        /// <summary>
        /// Seconds left on whichever countdown is running; both timer methods reset it to 60 and
        /// count it down, so they share one value.
        /// </summary>
        int pressTimer;
        ImageButton stopCharge;
        ImageButton startCharge;
		public PopupChargeManager()
		{
            var mainLayout = new AbsoluteLayout
			{
				Padding = 2
			};
			var lblTitle = new Label
			{
				Text = T.translate("Session Options"),
				FontSize = 21,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			};
			AbsoluteLayout.SetLayoutBounds(lblTitle, new Rectangle(0.5, 0.02, 0.8, 0.14));
			AbsoluteLayout.SetLayoutFlags(lblTitle, AbsoluteLayoutFlags.All);
			mainLayout.Children.Add(lblTitle);

			var divider = new BoxView
			{
				Color = Color.Gray
			};
			AbsoluteLayout.SetLayoutBounds(divider, new Rectangle(0.5, 0.16, 0.7, 0.005));
			AbsoluteLayout.SetLayoutFlags(divider, AbsoluteLayoutFlags.All);
			mainLayout.Children.Add(divider);

			var unlockCable = new ImageButton("button_frame.png", T.translate("Unlock Cable"), new Rectangle(0.96, 0.98, 0.48, 0.16), mainLayout);
			unlockCable.Clicked += UnlockCable_Clicked;
            stopCharge = new ImageButton("button_frame.png", T.translate("Pause Charge"), new Rectangle(0.04, 0.98, 0.48, 0.16), mainLayout);
            stopCharge.Clicked += StopCharge_Clicked;
            startCharge = new ImageButton("button_frame.png", T.translate("Resume Charge"), new Rectangle(0.04, 0.98, 0.48, 0.16), mainLayout);
            startCharge.Clicked += StartCharge_Clicked;
            // Hidden at first so only the pause button shows at the shared bounds; the click
            // handlers swap the two with hide and show.
            startCharge.hide();

            // The {0} becomes two CRLF pairs, leaving a blank line between the two sentences; the
            // spaces at the start of the second literal become part of the text too.
            var firstText = string.Format("Use the buttons below to pause your charging session or send an additional unlock cable request.\r\n" +
                "                {0}Under normal operation, your charging session will end when you unplug the charger.", "\r\n\r\n");
            var lblExplain = new Label
			{
                Text = firstText,
				FontSize = 15,
				FontFamily = App.ralewayLight,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			};
			AbsoluteLayout.SetLayoutBounds(lblExplain, new Rectangle(0.5, 0.48, 0.9, 0.7));
			AbsoluteLayout.SetLayoutFlags(lblExplain, AbsoluteLayoutFlags.All);
			mainLayout.Children.Add(lblExplain);

            var background = new AbsoluteLayout
			{
				Padding = 2
			};
			// Sized to the whole background; the frame below covers only its centred 0.85 by 0.4,
			// and a click on this button closes the popups.
			var backgroundButton = new ImageButton("", "", new Rectangle(0.5, 0.5, 1, 1), background);
			backgroundButton.Clicked += Handle_BackgroundClicked;
			var frame = new Frame
			{
				Content = mainLayout,
				Padding = 0
			};
			AbsoluteLayout.SetLayoutBounds(frame, new Rectangle(0.5, 0.5, 0.85, 0.4));
			AbsoluteLayout.SetLayoutFlags(frame, AbsoluteLayoutFlags.All);
			background.Children.Add(frame);

			Content = background;
		}
		/// <summary>
		/// PopAllPopupAsync closes every popup on the Rg.Plugins.Popup stack, not only this one.
		/// </summary>
		async void Handle_BackgroundClicked(object sender, EventArgs e)
		{
			await Navigation.PopAllPopupAsync();
		}
        /// <summary>
        /// Counts down on the pause button. Example: it shows "Waiting 60" at once, and each
        /// one-second tick shows the current value, then decrements, so ticks show 60, 59, down to
        /// 1; the tick that finds 0 restores "Pause Charge", enables the button and leaves
        /// pressTimer at -1.
        /// </summary>
        public void StopChargeTimer()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                stopCharge.disable();
                pressTimer = 60;
                stopCharge.updateText(string.Format(T.translate("Waiting {0}"), "60"));
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The test is <= 0, so any tick that sees zero or less restores the label
                        // and enables the button.
                        if (pressTimer <= 0)
                        {
                            stopCharge.updateText(T.translate("Pause Charge"));
                            pressTimer--;
                            stopCharge.enable();
                        }
                        else
                        {
                            stopCharge.updateText(string.Format(T.translate("Waiting {0}"), pressTimer));
                            pressTimer--;
                        }
                    });
                    // This return decides whether Device.StartTimer fires again: true keeps the
                    // one-second ticks going, false stops them.
                    return (pressTimer > -1);
                });
            });
        }
        /// <summary>
        /// Same countdown as StopChargeTimer, applied to the resume button and restoring "Resume
        /// Charge".
        /// </summary>
        public void StartChargeTimer()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                startCharge.disable();
                pressTimer = 60;
                startCharge.updateText(string.Format(T.translate("Waiting {0}"), "60"));
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (pressTimer <= 0)
                        {
                            startCharge.updateText(T.translate("Resume Charge"));
                            pressTimer--;
                            startCharge.enable();
                        }
                        else
                        {
                            startCharge.updateText(string.Format(T.translate("Waiting {0}"), pressTimer));
                            pressTimer--;
                        }
                    });
                    return (pressTimer > -1);
                });
            });
        }
        /// <summary>
        /// A yes/no popup runs on the main thread, then, on Yes only, stopSession, whose bool
        /// result picks the alert. The button swap and StartChargeTimer wait until the success
        /// alert is dismissed; on failure the pause button stays visible and enabled.
        /// </summary>
        void StopCharge_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // ContinueWith with an async lambda returns a Task<Task>, so this await completes
                // once the lambda reaches its first await, not when stopSession finishes; code
                // added after it would run early.
                await Utility.PopupYesNo("Pause Charge", "Would you like to pause charging?",
                    "Yes", "No", true).ContinueWith(async t =>
                    {
                        if (t.Result)
                        {
                            await EoRestController.stopSession().ContinueWith(subT =>
                            {
                                // The continuation may run off the UI thread, so each UI change
                                // below goes back through BeginInvokeOnMainThread.
                                if (subT.Result)
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Utility.PopupAlert("Charging Paused", "Charging has been paused. Please unplug your vehicle to end your session.", "OK", true);
                                        stopCharge.hide();
                                        startCharge.show();
                                        StartChargeTimer();
                                    });
                                }
                                else
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Utility.PopupAlert("Unable to Pause", "Unable to pause charging at this time. Please check your internet connection and try again.", "OK", true);
                                    });
                                }
                            });
                        }
                    });
            });
        }
        /// <summary>
        /// Mirrors StopCharge_Clicked with resumeSession; success swaps back to the pause button
        /// and starts its countdown with StopChargeTimer.
        /// </summary>
        void StartCharge_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Utility.PopupYesNo("Resume Charge", "Would you like to resume charging?",
                    "Yes", "No", true).ContinueWith(async t =>
                    {
                        if (t.Result)
                        {
                            await EoRestController.resumeSession().ContinueWith(subT =>
                            {
                                if (subT.Result)
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Utility.PopupAlert("Charging Resumed", "Charging has resumed successfully.", "OK", true);
                                        startCharge.hide();
                                        stopCharge.show();
                                        StopChargeTimer();
                                    });
                                }
                                else
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Utility.PopupAlert("Unable to Resume", "Unable to resume charging at this time. Please check your internet connection and try again.", "OK", true);
                                    });
                                }
                            });
                        }
                    });
            });
        }
		/// <summary>
		/// Same confirm, call and alert pattern with unlockCable; neither result changes any button
		/// state, so it can be repeated at once.
		/// </summary>
		void UnlockCable_Clicked(object sender, EventArgs e)
		{
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Utility.PopupYesNo("Unlock Cable", "Would you like to force unlock the cable?",
                "Yes", "No", true).ContinueWith(async t =>
                {
                    if (t.Result)
                    {
                        await EoRestController.unlockCable().ContinueWith(subT =>
                        {
                            if (subT.Result)
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await Utility.PopupAlert("Cable Unlocked", "The cable has been unlocked successfully.", "OK", true);
                                });
                            }
                            else
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await Utility.PopupAlert("Unable to Unlock", "Unable to unlock the cable at this time. Please check your internet connection and try again.", "OK", true);
                                });
                            }
                        });
                    }
                });
            });
		}
        
	}
}
