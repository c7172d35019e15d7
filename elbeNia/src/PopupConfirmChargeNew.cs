/*
 * Shows a confirmation popup before a charging session starts. It lists the site's prices, the
 * session's option summary and a disclaimer above Cancel and Confirm buttons. The constructor
 * builds the whole view from the session's site values and the session type. Confirm starts the
 * session through EoSession.startSession, then swaps the app's main page. Cancel and taps outside
 * the card close every popup. Every close path sends the "ConfirmChargeClosed" message to
 * listeners on the App object.
 */
using System;
using System.Net.Http;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using ZXing.Net.Mobile.Forms;
using ZXing;
using ZXing.Common;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace elbeNia
{
    /// <summary>
    /// Popup page whose whole view is built once in the constructor. confirmCharge is kept as a
    /// field so the click handler can disable it while the start request runs and enable it again
    /// afterwards.
    /// </summary>
    class PopupConfirmChargeNew : PopupPage
    {
        // Confirm charge overlay. Description. Session type options. Site based + start charge
        private EoSession thisSession;
        private ImageButton confirmCharge;
        private double rateStep = 0.07;

        /// <summary>
        /// Builds the view from the inside out. Price rows, the option summary and the disclaimer
        /// go into stack, which sits below the site heading in frame, with the button bar last.
        /// Frame is wrapped in a rounded Frame, then a padded StackLayout, then an outer Frame that
        /// becomes the page content. newSession and thisSession are the same object here.
        /// </summary>
        public PopupConfirmChargeNew(EoSession newSession)
        {
            thisSession = newSession;                

            StackLayout frame = new StackLayout { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Padding = 0, BackgroundColor = Color.White };

            // The heading is widened to the full screen width so it spans the card rather than
            // sizing to its text.
            StackLayout heading = Utility.getSiteHeading(newSession.site, newSession.charger);
            heading.WidthRequest = App.screenWidth;
            frame.Children.Add(heading);

            StackLayout stack = new StackLayout
            {
                Margin = 0,
                Padding = 2,
                Spacing = 10,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };

            #region description
            // The per-kWh block appears only when payKWH is positive. Its lead sentence depends on
            // the session type: "Limit Power" sessions quote the kWh limit from thisSession.value,
            // and every other type gets the "while connected" wording.
            if (newSession.site.payKWH > 0)
            {
                if (thisSession.type == "Limit Power")
                {
                    Label powerLabel = new Label
                    {
                        Text = String.Format(T.translate("Until {0} kWh have been delivered, you will be charged"), thisSession.value),
                        TextColor = Color.Gray,
                        FontSize = 17,
                        FontFamily = App.ralewayLight,
                        HorizontalTextAlignment = TextAlignment.Start,
                        VerticalTextAlignment = TextAlignment.Center,
                        Margin = new Thickness(10, 0, 10, 0)
                    };
                    stack.Children.Add(powerLabel);

                    // On iOS every label in this popup drops from 17 to 15 points; other platforms
                    // keep 17.
                    switch (Device.RuntimePlatform)
                    {
                        case Device.iOS:
                            powerLabel.FontSize = 15;
                            break;
                    }
                }
                else
                {
                    Label connectedLabel = new Label
                    {
                        Text = T.translate("While connected, you will be charged"),
                        TextColor = Color.Gray,
                        FontSize = 17,
                        FontFamily = App.ralewayLight,
                        HorizontalTextAlignment = TextAlignment.Start,
                        VerticalTextAlignment = TextAlignment.Center,
                        Margin = new Thickness(10, 0, 10, 0)
                    };
                    stack.Children.Add(connectedLabel);

                    switch (Device.RuntimePlatform)
                    {
                        case Device.iOS:
                            connectedLabel.FontSize = 15;
                            break;
                    }
                }


                // Each price row is a one-row grid. The price goes in columns 1 to 3 and the
                // description in columns 4 to 11, because the end column passed to Add is
                // exclusive. Column 0 stays empty as an indent.
                Grid tariffGrid1 = new Grid();
                tariffGrid1.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                Label tariff1 = new Label { Text = Utility.getCurrencySymbol(newSession.site.curID) + Utility.formatCurrency(newSession.site.payKWH), TextColor = Color.Gray, FontSize = 17, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
                AbsoluteLayout.SetLayoutBounds(tariff1, new Rectangle(0.1, 0.5, 0.3, 0.12));
                AbsoluteLayout.SetLayoutFlags(tariff1, AbsoluteLayoutFlags.All);
                tariffGrid1.Children.Add(tariff1, 1, 4, 0, 1);

                Label tariff1_description = new Label { Text = T.translate("Per kWh"), TextColor = Color.Gray, FontSize = 17, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
                tariffGrid1.Children.Add(tariff1_description, 4, 12, 0, 1);

                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        tariff1.FontSize = 15;
                        tariff1_description.FontSize = 15;
                        break;
                }

                stack.Children.Add(tariffGrid1);
            }
            // Integer division, so any remainder is dropped. A payR4 of 150 gives 2, and a payR4
            // of 59 gives 0. A value of 0 selects the wordings below that have no "first N hours"
            // or "after N hours" figure.
            int firstHour = thisSession.site.payR4 / 60;

            // Create the time based tariff labels
            if (thisSession.site.payR1 > 0 || thisSession.site.payR4 > 0)
            {
                // Declared before the branch so the iOS font switch below applies to whichever
                // label was created.
                Label timeLabel;
                // Every type except "Limit Time" is told the time rate is for parking. "Limit
                // Time" sessions get the same "while connected" sentence used for energy pricing.
                if (thisSession.type != "Limit Time")
                {
                    timeLabel = new Label
                    {
                        Text = T.translate("For parking, you will be charged"),
                        TextColor = Color.Gray,
                        FontSize = 17,
                        FontFamily = App.ralewayLight,
                        HorizontalTextAlignment = TextAlignment.Start,
                        VerticalTextAlignment = TextAlignment.Center,
                        Margin = new Thickness(10, 0, 10, 0)
                    };
                    stack.Children.Add(timeLabel);

                }
                else
                {
                    timeLabel = new Label
                    {
                        Text = T.translate("While connected, you will be charged"),
                        TextColor = Color.Gray,
                        FontSize = 17,
                        FontFamily = App.ralewayLight,
                        HorizontalTextAlignment = TextAlignment.Start,
                        VerticalTextAlignment = TextAlignment.Center,
                        Margin = new Thickness(10, 0, 10, 0)
                    };
                    stack.Children.Add(timeLabel);
                }

                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        timeLabel.FontSize = 15;
                        break;
                }


                Grid tariffGrid2 = new Grid();
                tariffGrid2.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                string rateDescription = "";
                // Index 4 of appPayOpts acts as a flag for interval pricing, so the string needs
                // at least five characters. tUnit divided by 60 gives minutes. With the flag set
                // and a tUnit of 900, the text is "Per 15 minute interval", or "...for the first 2
                // hours" when firstHour is 2. A tUnit of 3600 or a cleared flag gives the hourly
                // wording.
                if (thisSession.site.appPayOpts[4] == '1' && thisSession.site.tUnit != 3600)
                {
                    rateDescription = String.Format(T.translate("Per {0} minute interval"), thisSession.site.tUnit / 60);

                    if (firstHour > 0)
                    {
                        rateDescription = String.Format(T.translate("Per {0} minute interval for the first {1} hours"), thisSession.site.tUnit / 60, firstHour);
                    }
                }
                else
                {
                    rateDescription = T.translate("Per hour");
                    if (firstHour > 0)
                    {
                        rateDescription = String.Format(T.translate("Per hour for the first {0} hours"), firstHour);
                    }
                }

                // The first time-based row always shows payR1, even when this block was entered
                // only because payR4 is positive.
                Label tariff2 = new Label { Text = Utility.getCurrencySymbol(thisSession.site.curID) + Utility.formatCurrency(thisSession.site.payR1), TextColor = Color.Gray, FontSize = 17, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
                tariffGrid2.Children.Add(tariff2, 1, 4, 0, 1);

                Label tariff2_description = new Label { Text = rateDescription, TextColor = Color.Gray, FontSize = 17, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
                tariffGrid2.Children.Add(tariff2_description, 4, 12, 0, 1);

                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        tariff2.FontSize = 15;
                        tariff2_description.FontSize = 15;
                        break;
                }

                stack.Children.Add(tariffGrid2);
            }

            // Create the second tariff based labels
            if (thisSession.site.payR4 > 0)
            {
                Grid tariffGrid3 = new Grid();
                tariffGrid3.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                string rateDescription = "";
                // With the flag set and firstHour above 0, the interval wording is used. For
                // example, a tUnit of 900 and a payR4 of 120 give "Per 15 minute interval after 2
                // hours". When firstHour is 0, the text falls back to "Per hour after 0 hours".
                // Unlike the first row, this test does not exclude a tUnit of 3600, so that value
                // reads "Per 60 minute interval".
                if (thisSession.site.appPayOpts[4] == '1')
                {
                    rateDescription = String.Format(T.translate("Per hour after {0} hours"), firstHour);
                    if (firstHour > 0)
                    {
                        rateDescription = String.Format(T.translate("Per {0} minute interval after {1} hours"), thisSession.site.tUnit / 60, firstHour);
                    }
                }
                else
                {
                    rateDescription = String.Format(T.translate("Per hour after {0} hours"), firstHour);
                }

                Label tariff3 = new Label { Text = Utility.getCurrencySymbol(thisSession.site.curID) + Utility.formatCurrency(thisSession.site.payR3), TextColor = Color.Gray, FontSize = 17, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
                tariffGrid3.Children.Add(tariff3, 1, 4, 0, 1);

                Label tariff3_description = new Label { Text = rateDescription, TextColor = Color.Gray, FontSize = 17, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
                tariffGrid3.Children.Add(tariff3_description, 4, 12, 0, 1);

                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        tariff3.FontSize = 15;
                        tariff3_description.FontSize = 15;
                        break;
                }

                stack.Children.Add(tariffGrid3);
            }

            // An empty summary adds no label. Any other text is shown after the price rows and
            // before the disclaimer.
            string optionSummary = thisSession.getOptionSummary();
            if (optionSummary != string.Empty)
            {
                var optionLabel = new Label
                {
                    Text = optionSummary,
                    TextColor = Color.Gray,
                    FontSize = 17,
                    FontFamily = App.ralewayLight,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(10, 0, 10, 0)
                };
                stack.Children.Add(optionLabel);

                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        optionLabel.FontSize = 15;
                        break;
                }
            }

            // The default disclaimer quotes the site's minimum payment in the site currency. The
            // free-session check below replaces this text.
            Label disclaimer = new Label
            {
                Text = String.Format(T.translate("By confirming, you acknowledge that you will be billed for the time your vehicle is connected to an EO charger. There is a minimum payment of {0}"), Utility.getCurrencySymbol(thisSession.site.curID) + Utility.formatCurrency(thisSession.site.minPay)),
                FontSize = 17,
                FontFamily = App.ralewayLight,
                TextColor = Color.Gray,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(10, 0, 10, 0)
            };

            Label isFree = new Label
            {
                Text = T.translate("This charging session is free"),
                FontSize = 17,
                FontFamily = App.ralewayLight,   
                TextColor = Color.Gray,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(10, 0, 10, 0)
            };

            // A session counts as free only when payR1, payR4 and payKWH are all exactly zero. In
            // that case the "free" label is added above the disclaimer, and the billing wording,
            // including minPay, is swapped for a plain acknowledgement.
            if (thisSession.site.payR1 == 0 && thisSession.site.payR4 == 0 && thisSession.site.payKWH == 0)
            {
                stack.Children.Add(isFree);
                disclaimer.Text = T.translate("By confirming you acknowledge that you wish to begin this session");
            }

            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    disclaimer.FontSize = 15;
                    isFree.FontSize = 15;
                    break;
            }

            stack.Children.Add(disclaimer);
            #endregion

            // The button bar is a 50-unit-high AbsoluteLayout. The same layout is passed to both
            // ImageButton constructors with bounds that place Cancel at x 0.04 and Confirm at x
            // 0.96, each 0.48 wide.
            var layout = new AbsoluteLayout { Padding = 0, Margin= new Thickness(0, 0, 0, 10), HeightRequest = 50 };
            ImageButton cancelCharge = new ImageButton("button_frame.png", T.translate("Cancel"), new Rectangle(0.04, 0.2, 0.48, 1),layout);
            cancelCharge.Clicked += CancelCharge_Clicked;
            confirmCharge = new ImageButton("button_frame.png", T.translate("Confirm"), new Rectangle(0.96, 0.2, 0.48, 1),layout);
            confirmCharge.Clicked += ConfirmCharge_Clicked;

            frame.Children.Add(stack);
            frame.Children.Add(layout);

            Frame outline = new Frame()
            {
                Content = frame,
                Padding = 0,
                OutlineColor = Color.Transparent,  
                CornerRadius = 10,
                HasShadow = true,
                BackgroundColor = Color.Transparent
            };

            // The 20-unit padding around the rounded card gives a border area. Its tap recognizer,
            // like the one on the outer frame, calls Outside_Clicked and dismisses the popup.
            var focus = new StackLayout()
            {
                Padding = 20,
                Margin = 0,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };

            focus.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => Outside_Clicked())
            });
            focus.Children.Add(outline);

            Frame outside = new Frame()
            {
                Content = focus,
                Padding = 0,
                OutlineColor = Color.Transparent,
                CornerRadius = 4,
                HasShadow = true,
                BackgroundColor = Color.Transparent
            };

            outside.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => Outside_Clicked())
            });

            Content = outside;
        }


        /// <summary>
        /// The close message is sent first, before the demo check and before the start result is
        /// known. Listeners therefore receive it even when the popup stays open after a failed
        /// start or the demo alert.
        /// </summary>
        async void ConfirmCharge_Clicked(object sender, EventArgs e)
        {
            MessagingCenter.Send<App>((App)Application.Current, "ConfirmChargeClosed");

            // Only a signed-in user whose demo value is 1 is stopped. A null userInfo is allowed
            // to go on and start a session.
            if (App.userInfo != null && App.userInfo.demo == 1)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Utility.PopupAlert("Demo Account", "This operation is not available to demo users - please register an account using the Voltaro App to use this feature.", "Ok", true);

                });

            }
            else
            {
                // Confirm is disabled for the length of the start request. It is enabled again
                // only when startSession returns false; on success the page is replaced instead.
                Device.BeginInvokeOnMainThread(() =>
                {
                    confirmCharge.disable();
                });
                // The continuation may run off the UI thread, so each branch marshals its UI work
                // through BeginInvokeOnMainThread. Reading t.Result is safe here because the
                // antecedent task has already finished.
                await thisSession.startSession().ContinueWith(t =>
                {
                    if (t.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            // On success the main page becomes the active-charging form for this
                            // same session. The stored_QR key is removed from storage, and then
                            // every popup, including this one, is popped.
                            Application.Current.MainPage = new FormActiveCharging(thisSession);
                            StorageManager.deleteKey("stored_QR");
                            await Navigation.PopAllPopupAsync(true);
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            confirmCharge.enable();
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Pops the popups first and then sends the close message, the reverse of the order used in
        /// ConfirmCharge_Clicked.
        /// </summary>
        async void CancelCharge_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAllPopupAsync(true);
            MessagingCenter.Send<App>((App)Application.Current, "ConfirmChargeClosed");
        }

        /// <summary>
        /// Handles taps on the padded border and the outer frame, with the same behavior as Cancel.
        /// </summary>
        async void Outside_Clicked()
        {
            await Navigation.PopAllPopupAsync(true);
            MessagingCenter.Send<App>((App)Application.Current, "ConfirmChargeClosed");
        }
    }
}
