/*
 * Shows a live ZXing camera view limited to QR codes, with a proportional overlay of labels, a
 * torch toggle, a settings button and a find-on-map button. Each scan result goes to
 * Zxing_OnScanResult, which stops frame analysis and hands the text to ProcessResult.
 * ProcessResult checks connectivity and the code's format, looks up the site and charger through
 * EoRestController, and then opens a charge confirmation popup or shows an alert. The processing
 * flag and zxing.IsAnalyzing are shared state that every outcome resets, either after its alert or
 * when a "ConfirmChargeClosed" message arrives. The camera starts in OnAppearing after the
 * checkTCPP call and stops in OnDisappearing.
 */
using System;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZXing;
using ZXing.Net.Mobile.Forms;
using Newtonsoft.Json;
using System.Net.Http;

namespace elbeNia
{
    class FormScanQR : ContentPage
    {
        ZXingScannerView zxing;
        /// <summary>
        /// Binding context for codeLabel, whose Text follows this object's BoundString property.
        /// </summary>
        StringBinder codeString;
        /// <summary>
        /// Set true by ProcessResult before its first await, and cleared by each outcome branch;
        /// while it is true, further scan results are dropped.
        /// </summary>
        bool processing;
        bool torchEnabled;
        ActivityIndicator loadingIndicator;
        /// <summary>
        /// The off and on icons share the same bounds and sit on top of each other, so only one is
        /// shown at a time; ToggleTorch and DisableTorch swap them.
        /// </summary>
        ImageButton torchIconOff;
        ImageButton torchIconOn;

        public FormScanQR()
        {
            App.scanLast = true;

            codeString = new StringBinder();
            processing = false;

            Grid frame = new Grid()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            zxing = new ZXingScannerView()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // Both platforms restrict decoding to QR codes with TryHarder enabled; only iOS also
            // switches on native scanning.
            if (Device.OS == TargetPlatform.iOS)
            {
                zxing.Options.UseNativeScanning = true;
                zxing.Options.TryHarder = true;
                zxing.Options.PossibleFormats = new List<BarcodeFormat>() {
                    BarcodeFormat.QR_CODE
                };
            } else {
				zxing.Options.TryHarder = true;
				zxing.Options.PossibleFormats = new List<BarcodeFormat>()
				{
					BarcodeFormat.QR_CODE
				};
            }

            zxing.OnScanResult += Zxing_OnScanResult;

            frame.Children.Add(zxing);

            // Added after the scanner into the same grid cell, so the overlay draws on top of the
            // camera view.
            frame.Children.Add(GetOverlay());

            // Started here, before OnAppearing has set IsScanning, so the first tick's result
            // depends on whether scanning has begun by then.
            aFocusTimer();

            Content = frame;
        }

        void aFocusTimer()
        {
	        // The arguments are days, hours, minutes and seconds, so the callback runs every 2
	        // seconds.
	        Device.StartTimer(new TimeSpan(0,0,0,2), () =>
	        {
		        // Returning true keeps the timer running; returning false ends it for good. A
		        // single tick that finds scanning off, such as one after OnDisappearing, stops all
		        // further autofocus calls.
		        if (zxing.IsScanning)
		        {
			        zxing.AutoFocus();
			        return true;
		        }

		        return false;
	        });
        }

        /// <summary>
        /// Every child uses AbsoluteLayoutFlags.All, so bounds are fractions of the overlay. For a
        /// proportional y, the top edge is y times (1 minus height). For example, qrPrompt at (0.5,
        /// 0.7, 0.7, 0.7) is 70% of the width and height, centred horizontally, with its top at 0.7
        /// × 0.3 = 21% of the height. On iOS, the returned view is a wrapper around the overlay.
        /// </summary>
        AbsoluteLayout GetOverlay()
        {
            AbsoluteLayout overlay = new AbsoluteLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            BoxView box1 = new BoxView()
            {
                Color = Color.White
            };

            Image gradient = new Image()
            {
                Source = "gradient_strip.png",
                Aspect = Aspect.Fill
            };

            // Created empty before the try so that, if building the translated label throws, a
            // blank label still exists to be laid out and added below; the catch drops the
            // exception.
            Label titleLabel1 = new Label();
            try
            {
                titleLabel1 = new Label()
                {
                    Text = T.translate("Select EO Charger"),
                    TextColor = Color.Black,
                    FontSize = 18,
                    FontFamily = App.ralewayMedium,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Start
                };
            }
            catch (Exception)
            {

            }

            Label infoLabel1 = new Label()
            {
                Text = T.translate("Position the QR code, on the side of the charger, in the window below to scan"),
                TextColor = Color.Black,
                FontSize = 15,
                FontFamily = App.ralewayMedium,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label orLabel = new Label()
            {
                Text = T.translate("Or"),
                TextColor = Color.Black,
                FontSize = 16,
                FontFamily = App.ralewayMedium,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start
            };

            Label divider1Label = new Label()
            {
                Text = "|",
                TextColor = Color.Black,
                FontSize = 28,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label divider2Label = new Label()
            {
                Text = "|",
                TextColor = Color.Black,
                FontSize = 28,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label codeLabel = new Label()
            {
                TextColor = Color.White,
                FontSize = 22,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // The label's text comes only from the binding, so nothing sets Text directly.
            codeLabel.BindingContext = codeString;
            codeLabel.SetBinding(Label.TextProperty, "BoundString");

            loadingIndicator = new ActivityIndicator();
            // Components are red, green, blue and alpha, each in the range 0 to 1.
            loadingIndicator.Color = new Color(0.36, 0.437, 0.835, 1);

            // Unlike the views built above, this button gets its proportional bounds and the
            // overlay in its constructor and is not part of the Children.Add list below.
            torchIconOff = new ImageButton("torch_off_icon.png", "", new Rectangle(0.985, 0.25, 0.1, 0.1), overlay);
            torchIconOff.Clicked += ToggleTorch;

            torchIconOn = new ImageButton("torch_on_icon.png", "", new Rectangle(0.985, 0.25, 0.1, 0.1), overlay);
            torchIconOn.Clicked += ToggleTorch;
            // The off icon starts visible, which assumes the torch is off when the page is built.
            torchIconOn.hide();

            Image qrPrompt = new Image()
            {
                Source = "qr_prompt.png",
            };

            // With y -0.1 and height 0.3, the white box's top sits at -0.1 × 0.7 = -7% of the
            // height, so it covers roughly the top 23%. The gradient strip starts at 0.22 × 0.975
            // ≈ 21.5%, just above the box's lower edge, and is 2% wider than the overlay.
            AbsoluteLayout.SetLayoutBounds(box1, new Rectangle(0.5, -0.1, 1, 0.3));
            AbsoluteLayout.SetLayoutBounds(gradient, new Rectangle(0.5, 0.22, 1.02, 0.025)); 
            AbsoluteLayout.SetLayoutBounds(titleLabel1, new Rectangle(0.5, 0.02, 0.8, 0.1));
            AbsoluteLayout.SetLayoutBounds(infoLabel1, new Rectangle(0.02, 0.035, 0.46, 0.2));
            AbsoluteLayout.SetLayoutBounds(orLabel, new Rectangle(0.6, 0.125, 0.5, 0.1));
            AbsoluteLayout.SetLayoutBounds(divider1Label, new Rectangle(0.6, 0.04, 0.5, 0.1));
            // Shares its bounds with orLabel, so the second divider and "Or" occupy the same box.
            AbsoluteLayout.SetLayoutBounds(divider2Label, new Rectangle(0.6, 0.125, 0.5, 0.1));
            AbsoluteLayout.SetLayoutBounds(codeLabel, new Rectangle(0.5, 0.9, 0.8, 0.16));
            AbsoluteLayout.SetLayoutBounds(loadingIndicator, new Rectangle(0.5, 0.59, 0.3, 0.3));
            AbsoluteLayout.SetLayoutBounds(qrPrompt, new Rectangle(0.5, 0.7, 0.7, 0.7));

            AbsoluteLayout.SetLayoutFlags(box1, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(gradient, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(titleLabel1, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(infoLabel1, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(orLabel, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(divider1Label, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(divider2Label, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(codeLabel, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(loadingIndicator, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(qrPrompt, AbsoluteLayoutFlags.All);

            // The order of addition sets the drawing order: later children draw over earlier ones,
            // so qrPrompt is on top.
            overlay.Children.Add(box1);
            overlay.Children.Add(gradient);
            overlay.Children.Add(titleLabel1);
            overlay.Children.Add(infoLabel1);
            overlay.Children.Add(orLabel);
            overlay.Children.Add(divider1Label);
            overlay.Children.Add(divider2Label);
            overlay.Children.Add(codeLabel);
            overlay.Children.Add(loadingIndicator);
            overlay.Children.Add(qrPrompt);

            //Config button and label
            ImageButton settingsIcon = new ImageButton("settings.png", "", new Rectangle(0.965, -0.015, 0.1, 0.1), overlay);
            settingsIcon.Clicked += Config_Clicked;

            // With x 1.033 and width 0.45, the left edge is at 1.033 × 0.55 ≈ 56.8% of the width,
            // and the button extends slightly past the right edge.
            ImageButton findOnMapButton = new ImageButton("button_frame.png", T.translate("Find on Map"), new Rectangle(1.033, 0.075, 0.45, 0.13), overlay);
            findOnMapButton.Clicked += FindOnMap_Clicked;

            // On iOS, the overlay is wrapped in a new layout at (0.5, 1, 1, 0.965). Its top is
            // then at 1 × 0.035, leaving the top 3.5% of the wrapper uncovered.
            if (Device.OS == TargetPlatform.iOS)
            {
                infoLabel1.FontSize = 14;

                AbsoluteLayout iosFrame = new AbsoluteLayout();

                AbsoluteLayout.SetLayoutFlags(overlay, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutBounds(overlay, new Rectangle(0.5, 1, 1, 0.965));
                iosFrame.Children.Add(overlay);

                return iosFrame;
            }

            return overlay;
        }

        async void Config_Clicked(object sender, EventArgs e)
        {
            // Turns the torch off before the menu popup covers the page.
            DisableTorch();

            await Navigation.PushPopupAsync(new PopupMainMenu());
        }

        void FindOnMap_Clicked(object sender, EventArgs e)
        {
            // Replaces the whole main page rather than pushing onto the navigation stack, with the
            // torch off first.
            DisableTorch();

            App.Current.MainPage = new FormSiteSelect();
        }

        async void Zxing_OnScanResult(Result result)
        {
            // Stops frame analysis so the scanner raises no more results while this code is
            // handled; analysis resumes wherever the processing flag is cleared. The processing
            // flag below is a second guard for any result already in flight.
            zxing.IsAnalyzing = false;

            // If a result is already being handled, this one is dropped, and analysis stays off
            // until the running branch turns it back on.
            if (!processing)
            {
                // The scan callback may arrive off the UI thread, so changes to views are posted
                // to the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    loadingIndicator.IsRunning = true;
                });

                // ProcessResult returns once the lookups finish and its popup has been posted, not
                // when the user dismisses it, so the spinner stops while the popup is still
                // showing. The continuation runs whether the task completed normally or with an
                // exception.
                await ProcessResult(result.Text).ContinueWith(t =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        loadingIndicator.IsRunning = false;
                    });
                    // A lookup that threw, for example on a network failure, has shown nothing.
                    if (t.IsFaulted)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Utility.PopupAlert("Chargers", "Unable to refresh chargers at this time. Please check your network connection.", "OK", true);
                            this.processing = false;
                            zxing.IsAnalyzing = true;
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Always clears or keeps the processing flag through one of the branches below, turning
        /// frame analysis back on with it. Any new branch must reset both, or scanning will stay
        /// blocked.
        /// </summary>
        async Task ProcessResult(string resultText)
        {
            // Turns the torch off before any of the popups below can appear.
            DisableTorch();

            // Set synchronously before the first await, so it is already true when this handler
            // call returns to the scanner.
            processing = true;

            // The online path checks CheckNotMini before the QR format. The offline path below
            // checks the format first, so offline, a code that passes CheckQRFormat gets the save
            // prompt without the Mini check.
            if (Utility.IsOnline())
            {
                if (Utility.CheckNotMini(resultText))
                {
                    if (Utility.CheckQRFormat(resultText))
                    {
                        // The extracted value serves both as the checkQR argument and as the
                        // serial number used to pick the charger from the site.
                        string extractedQR = Utility.ExtractQR(resultText);

                        // ContinueWith with an async lambda yields a nested task. Unwrap at the
                        // end makes this await wait for the whole inner body, including getSite
                        // and RefreshChargers. It also lets an exception thrown there, or one
                        // rethrown by t.Result when checkQR failed, end ProcessResult with that
                        // exception, which the scan handler turns into its network alert.
                        await EoRestController.checkQR(extractedQR).ContinueWith(async t =>
                        {
                            // A null result from checkQR means the code is not recognised, and the
                            // Invalid Code alert at the else branch is shown.
                            if (t.Result != null)
                            {
                                EoSite thisSite = await EoRestController.getSite(t.Result.cpid);

                                await thisSite.RefreshChargers();

                                // Find returns null when no linked charger has this serial. The
                                // getStatusCode call below then throws, and the scan handler shows
                                // its network alert.
                                EoCharger thisCharger = thisSite.linkedChargers.Find(s => s.SerialNo == extractedQR);

                                // Status 2 leads to the charge confirmation. Status 1 shows "No
                                // Charger Connected", status 3 shows "Charge Point In Use", and
                                // any other value shows "Charge Point Offline". getStatusCode is
                                // called once for each comparison, up to three times.
                                if (thisCharger.getStatusCode() == 2)
                                {
                                    // A site counts as free only when all three prices are zero;
                                    // for example, payR1 0, payR4 0 and payKWH 0.5 gives false.
                                    bool isFree = thisSite.payR1 == 0 && thisSite.payR4 == 0 && thisSite.payKWH == 0;

                                    // Free sites and sites whose appPayOpts is exactly "10000"
                                    // take the payment-method branch below. Any other value opens
                                    // the confirmation without calling checkPayMethod.
                                    if (isFree || thisSite.appPayOpts == "10000")
                                    {
                                        bool isPayMethodAdded = false;

										// When the user's host matches the site's hid as a string
										// and ufoc is "1", the site is treated as free. payR1 is
										// also zeroed on the same site object passed into the
										// session below, so the session sees that change.
										if (App.userInfo.host == thisSite.hid.ToString() && App.userInfo.ufoc == "1")
										{
											isFree = true;
											thisSite.payR1 = 0;
										}

                                        // The payment method lookup runs only for sites that still
                                        // count as paid after the check above.
                                        if (!isFree)
                                            isPayMethodAdded = await Utility.checkPayMethod(thisSite.cpid, thisSite.stid);

                                        if (isPayMethodAdded || isFree)
                                        {
                                            Device.BeginInvokeOnMainThread(async () =>
                                            {
                                                EoSession session = new EoSession(thisSite, thisCharger, "Just Charge", false, 0);
                                                PopupConfirmChargeNew charge = new PopupConfirmChargeNew(session);
                                                await Navigation.PushPopupAsync(charge);

                                                // A one-shot subscription: on the first
                                                // "ConfirmChargeClosed" message from the App, it
                                                // restarts the camera and analysis, clears the flag
                                                // and then unsubscribes. Without it, scanning would
                                                // stay blocked after the popup closes.
                                                MessagingCenter.Subscribe<App>((App)Xamarin.Forms.Application.Current, "ConfirmChargeClosed", (sender) =>
                                                {
                                                    processing = false;
                                                    zxing.IsScanning = true;
                                                    zxing.IsAnalyzing = true;

                                                    MessagingCenter.Unsubscribe<App>((App)Xamarin.Forms.Application.Current, "ConfirmChargeClosed");
                                                });
                                            });
                                        }
                                        else
                                        {
                                            // A paid site with no payment method on record ends
                                            // here, and scanning resumes after the alert is
                                            // dismissed.
                                            Device.BeginInvokeOnMainThread(async () =>
                                            {
                                                await Utility.PopupAlert("No Payment Method", "Unable to start charging - please add a payment method.", "OK", true);
                                                this.processing = false;
                                                zxing.IsAnalyzing = true;
                                            });
                                        }
                                    }
                                    else
                                    {
                                        // The same confirmation flow as above, reached without
                                        // checking for a payment method.
                                        Device.BeginInvokeOnMainThread(async () =>
                                        {
                                            EoSession session = new EoSession(thisSite, thisCharger, "Just Charge", false, 0);
                                            PopupConfirmChargeNew charge = new PopupConfirmChargeNew(session);
                                            await Navigation.PushPopupAsync(charge);

                                            MessagingCenter.Subscribe<App>((App)Xamarin.Forms.Application.Current, "ConfirmChargeClosed", (sender) =>
                                            {
                                                processing = false;
                                                zxing.IsScanning = true;
                                                zxing.IsAnalyzing = true;

                                                MessagingCenter.Unsubscribe<App>((App)Xamarin.Forms.Application.Current, "ConfirmChargeClosed");
                                            });
                                        });
                                    }
                                }
                                else if (thisCharger.getStatusCode() == 1)
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Utility.PopupAlert("No Charger Connected", "Please ensure you are plugged in to the selected charge point and try again", "OK", true);
                                        this.processing = false;
                                        zxing.IsAnalyzing = true;
                                    });
                                }
                                else if (thisCharger.getStatusCode() == 3)
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Utility.PopupAlert("Charge Point In Use", "The selected charge point has been confirmed by another user", "OK", true);
                                        this.processing = false;
                                        zxing.IsAnalyzing = true;
                                    });
                                }
                                else
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Utility.PopupAlert("Charge Point Offline", "This charge point is currently offline. If your car is connected, please check this app later and confirm charge when it is back online. Your charge session will be free until this point.", "OK", true);
                                        this.processing = false;
                                        zxing.IsAnalyzing = true;
                                    });
                                }
                            }
                            else
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    // Awaiting the continuation means processing is cleared before
                                    // analysis is turned back on, both after the alert closes.
                                    await Utility.PopupAlert("Invalid Code", "The scanned QR code is not a supported charging point.", "OK", true)
                                        .ContinueWith(subT => 
                                        {
                                            this.processing = false;
                                        });
                                    zxing.IsAnalyzing = true;
                                });
                            }
                        }).Unwrap();
                    }
                    else
                    {
                        // The code passed CheckNotMini but failed CheckQRFormat.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Utility.PopupAlert("Invalid Code", "The scanned QR code is not a supported charging point.", "OK", true)
                                 .ContinueWith((subT) =>
                                 {
                                     this.processing = false;
                                 });
                            zxing.IsAnalyzing = true;
                        });
                    }
                } else {
                    // The code failed CheckNotMini, so it gets the Mini alert and the format is
                    // not checked.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Utility.PopupAlert("Smarthome Mini found", "The QR code provided appears to be an EO Smarthome Mini, please download the EO Smarthome app to use this charger", "OK", true);
                        this.processing = false;
                        zxing.IsAnalyzing = true;
                    });
                }
            }
            else
            {
                if (Utility.CheckQRFormat(resultText))
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // A true answer resumes scanning. A false answer stores the extracted code
                        // under "stored_QR" and replaces the main page, and in that branch
                        // processing is never cleared.
                        await Utility.PopupYesNo("Currently Offline", "Would you like to save the scanned QR Code?", "No", "Yes", true)
                            .ContinueWith(t =>
                            {
                                if (t.Result)
                                {
                                    this.processing = false;
                                    // The continuation may run off the UI thread, so the change to
                                    // the scanner view is posted back to the main thread.
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        zxing.IsAnalyzing = true;
                                    });
                                }
                                else
                                {
                                    StorageManager.overwriteKey("stored_QR", Utility.ExtractQR(resultText));

                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        App.Current.MainPage = new FormSiteSelect();
                                    });
                                }
                            });
                    });
                }
                else if (Utility.CheckNotMini(resultText))
                {
                    // Reached only when the format check failed, so the code is rejected whatever
                    // CheckNotMini says.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Utility.PopupAlert("Invalid Code", "The scanned QR code is not a supported charging point.", "OK", true)
                             .ContinueWith(subT =>
                             {
                                 this.processing = false;
                             });
                        zxing.IsAnalyzing = true;
                    });
                } else {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Utility.PopupAlert("Smarthome Mini found", "The QR code provided appears to be an EO Smarthome Mini, please download the EO Smarthome app to use this charger", "OK", true);
                        this.processing = false;
                        zxing.IsAnalyzing = true;
                    });
                }
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The camera starts only after checkTCPP completes, so no results arrive while it is
            // pending.
            await Utility.checkTCPP(Navigation);

            zxing.IsScanning = true;
        }

        protected override void OnDisappearing()
        {
            // Stops the camera before the base call; the autofocus timer also ends on its next
            // tick, once it sees IsScanning false.
            zxing.IsScanning = false;

            base.OnDisappearing();
        }

        void DisableTorch()
        {
            // Acts only when the torch is on, so callers can call it unconditionally; the icon
            // swap keeps the buttons matching the torch state.
            if (zxing.IsTorchOn)
            {
                torchIconOn.hide();
                torchIconOff.show();

                zxing.ToggleTorch();
            }
        }

        void ToggleTorch(object sender, EventArgs e)
        {
            // The icon is chosen from the state before toggling; for example, if the torch is off,
            // the on icon is shown and then the torch is turned on.
            if (zxing.IsTorchOn)
            {
                torchIconOn.hide();
                torchIconOff.show();
            }
            else
            {
                torchIconOff.hide();
                torchIconOn.show();
            }

            zxing.ToggleTorch();
        }
    }
}
