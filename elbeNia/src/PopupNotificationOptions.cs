/*
 * Lets the user choose which push notifications to receive, then saves the choice to the server
 * and to App.userInfo. The three checkboxes start from App.userInfo values, where the string "1"
 * means on. Confirm sends all three states through EoRestController.updateUserInfo. Only on
 * success are the states written back as "1" or "0", pushUpdated set, and the popup closed. On
 * failure an alert is shown and the popup stays open. Cancel and background taps are restricted,
 * so the popup can be forced until a first successful save.
 */
using System;
using System.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace elbeNia
{
    class PopupNotificationOptions : PopupPage
    {
        /// <summary>
        /// Kept as fields because Confirm_Clicked reads their state after construction.
        /// </summary>
        CheckBox chbSessionEnd, chbPaymentNotify, chbOfferNotify;

        public PopupNotificationOptions()
        {
            AbsoluteLayout layoutAbs = new AbsoluteLayout
            {
                Padding = 0
            };

            StackLayout stack = new StackLayout()
            {
                Margin = 10,
                Spacing = 10,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };

            // Any value other than "1", such as "0", an empty string or null, starts the box
            // unchecked. Each checkbox is given its bounds and the layout directly, while the
            // labels are positioned further down.
            chbSessionEnd = new CheckBox(App.userInfo.seshEnd == "1", new Rectangle(0.05, 0.3866, 0.1, 0.1), layoutAbs);
            chbPaymentNotify = new CheckBox(App.userInfo.payment == "1", new Rectangle(0.05, 0.5683, 0.1, 0.1), layoutAbs);
            chbOfferNotify = new CheckBox(App.userInfo.offers == "1", new Rectangle(0.05, 0.7500, 0.1, 0.1), layoutAbs);

            Label notifySettings = new Label
            {
                Text = "Notification Settings",
                FontSize = 20,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label optionsNotice = new Label
            {
                Text = "Please select the push notifications you wish to receive",
                FontSize = 15,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label sessionEnd = new Label
            {
                Text = "Charging Session End",
                FontSize = 15,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label paymentNotify = new Label
            {
                Text = "Payment Notifications",
                FontSize = 15,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label offerNotify = new Label
            {
                Text = "Offers & Promotions",
                FontSize = 15,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };


            // The buttons span y .995 with height .16, so their top is at 0.995 × 0.84H ≈ 0.836H,
            // which puts them at the bottom of the frame.
            ImageButton cancelButton = new ImageButton("button_frame.png", T.translate("Cancel"), new Rectangle(.04, 0.995, 0.48, 0.16), layoutAbs);
            cancelButton.Clicked += Cancel_Clicked;
            // Cancel is disabled whenever pushUpdated is not "1", for example "0" or null.
            // Background taps are also ignored, so in that case only a successful Confirm closes
            // the popup.
            if (App.userInfo != null)
            {
                if (App.userInfo.pushUpdated != "1")
                {
                    cancelButton.disable();
                }
            }

            ImageButton confirmButton = new ImageButton("button_frame.png", T.translate("Confirm"), new Rectangle(.96, .995, .48, .16), layoutAbs);
            confirmButton.Clicked += Confirm_Clicked;

            stack.Children.Add(notifySettings);
            stack.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
            stack.Children.Add(optionsNotice);

            AbsoluteLayout.SetLayoutBounds(stack, new Rectangle(.5, 0, 0.98, 0.35));
            // Each label's y lines it up with its checkbox. Session End's label (y .3916, h .2) is
            // centred at 0.3916 × 0.8H + 0.1H ≈ 0.413H, and its checkbox (y .3866, h .1) at 0.3866
            // × 0.9H + 0.05H ≈ 0.398H.
            AbsoluteLayout.SetLayoutBounds(sessionEnd, new Rectangle(.44, 0.3916, 0.66, 0.2));
            AbsoluteLayout.SetLayoutBounds(paymentNotify, new Rectangle(.44, 0.5958, 0.66, 0.2));
            AbsoluteLayout.SetLayoutBounds(offerNotify, new Rectangle(.44, 0.8000, 0.66, 0.2));

            AbsoluteLayout.SetLayoutFlags(stack, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(sessionEnd, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(paymentNotify, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(offerNotify, AbsoluteLayoutFlags.All);

            layoutAbs.Children.Add(stack);
            layoutAbs.Children.Add(sessionEnd);
            layoutAbs.Children.Add(paymentNotify);
            layoutAbs.Children.Add(offerNotify);


            AbsoluteLayout layoutAbs2 = new AbsoluteLayout
            {
                Padding = 0
            };
            Frame frame = new Frame
            {
                Content = layoutAbs,
                Padding = 0,
            };

            AbsoluteLayout.SetLayoutBounds(frame, new Rectangle(.5, .5, 0.95, 0.54));
            AbsoluteLayout.SetLayoutFlags(frame,
            AbsoluteLayoutFlags.All);
            layoutAbs2.Children.Add(frame);

            Content = layoutAbs2;
        }

        private async void Confirm_Clicked(object sender, EventArgs e)
        {
            // The server call comes first, and App.userInfo is changed only if it reports success.
            // The local values then match what was sent.
            if(await EoRestController.updateUserInfo(chbSessionEnd.Checked(), chbPaymentNotify.Checked(), chbOfferNotify.Checked()))
            {
                //for push notifications
                App.userInfo.pushUpdated = "1";

                // The values are written as "1" or "0", the same strings the constructor compares
                // against, so reopening the popup shows the saved state.
                if (chbSessionEnd.Checked())
                {
                    App.userInfo.seshEnd = "1";
                }
                else
                {
                    App.userInfo.seshEnd = "0";
                }

                if (chbPaymentNotify.Checked())
                {
                    App.userInfo.payment = "1";
                }
                else
                {
                    App.userInfo.payment = "0";
                }

                if (chbOfferNotify.Checked())
                {
                    App.userInfo.offers = "1";
                }
                else
                {
                    App.userInfo.offers = "0";
                }

                await Utility.PopupAlert("Preferences Saved", "Notification preferences saved, you can update these from the main menu at any time.", "Ok", true);
                // The popups are cleared only after the alert's task has completed.
                await Navigation.PopAllPopupAsync(true);
            }
            else
            {
                // Nothing local changes on failure, so a retry sends the current checkbox states
                // again.
                await Utility.PopupAlert("Operation Failed", "Unable to save notification preferences, please try again.", "Ok", true);
            }
        }

        private async void Cancel_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAllPopupAsync(true);
        }

        protected override bool OnBackgroundClicked()
        {
            return false;
        }
    }
}
