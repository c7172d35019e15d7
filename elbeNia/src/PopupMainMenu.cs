/*
 * Shows the app's main menu as a centred popup. It is a vertical stack of eight tappable labels
 * separated by thin grey rules, held in a Frame. Each label's tap runs a private handler. Most
 * handlers first clear the popup stack and then replace the root page or push another popup.
 * Others open a web address, or ask for confirmation before logging out. Tapping the dimmed
 * background does not dismiss the menu, so the Close label or another entry has to be used.
 */
using System;
using System.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace elbeNia
{
    class PopupMainMenu : PopupPage
    {
        public PopupMainMenu()
        {
            // Centred in both directions, the stack takes only the size of its labels and rules
            // and does not stretch to fill the frame.
            StackLayout stack = new StackLayout()
            {
                Margin = 20,
                Spacing = 14,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };

            Label userManagement = new Label
            {
                Text = T.translate("Account Settings"),
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label notifications = new Label
            {
                Text = T.translate("Notification Settings"),
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label chargeHistory = new Label
            {
                Text = T.translate("Charge History"),
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label legal = new Label
            {
                Text = T.translate("Terms and Conditions"),
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label privacyPolicy = new Label
            {
                Text = T.translate("Privacy Policy"),
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label eoWeb = new Label
            {
                Text = T.translate("Visit garraLin.com"),
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label signOut = new Label
            {
                Text = T.translate("Sign Out"),
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            // Close is the only label with its own TextColor: RGB components of 0.1, 0.1 and 1 on
            // a 0 to 1 scale, which gives a strong blue.
            Label close = new Label
            {
                Text = T.translate("Close"),
                FontSize = 16,
                TextColor = new Color(0.1,0.1,1),
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            stack.Children.Add(userManagement);
            // Each rule is sized from the screen rather than the frame. On an 800-unit-tall,
            // 400-unit-wide screen it is 280 wide and 0.08 high, and 0.08 is drawn as a hairline.
            stack.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
            stack.Children.Add(notifications);
            stack.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
            stack.Children.Add(chargeHistory);
            stack.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
            stack.Children.Add(legal);
            stack.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
            stack.Children.Add(privacyPolicy);
            stack.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
            stack.Children.Add(eoWeb);
            stack.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
            stack.Children.Add(signOut);
            stack.Children.Add(new BoxView { Color = Color.Gray, WidthRequest = App.screenWidth * 0.7, HeightRequest = App.screenHeight * 0.0001 });
            stack.Children.Add(close);

            // Labels have no Clicked event, so each one gets a TapGestureRecognizer whose Command
            // calls the matching handler. Adding a new menu entry needs both a stack child and a
            // recognizer like this.
            userManagement.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer()
            {
                Command = new Xamarin.Forms.Command(() => { UserManagement_Clicked(); })
            });

            notifications.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer()
            {
                Command = new Xamarin.Forms.Command(() => { Notifications_Clicked(); })
            });

            chargeHistory.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer()
            {
                Command = new Xamarin.Forms.Command(() => { ChargeHistory_Clicked(); })
            });

            legal.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer()
            {
                Command = new Xamarin.Forms.Command(() => { Legal_Clicked(); })
            });

            privacyPolicy.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer()
            {
                Command = new Xamarin.Forms.Command(() => { PrivacyPolicy_Clicked(); })
            });

            eoWeb.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer()
            {
                Command = new Xamarin.Forms.Command(() => { EoWeb_Clicked(); })
            });

            signOut.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer()
            {
                Command = new Xamarin.Forms.Command(() => { SignOut_Clicked(); })
            });
            
            close.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer()
            {
                Command = new Xamarin.Forms.Command(() => { Close_Clicked(); })
            });

            AbsoluteLayout layoutAbs = new AbsoluteLayout
            {
                Padding = 2
            };

            Frame frame = new Frame
            {
                Content = stack,
                VerticalOptions = LayoutOptions.Center,
                Padding = 0,
            };

            // The frame is centred and takes 80% of the page width and 88% of its height; the
            // stack is then centred inside it.
            AbsoluteLayout.SetLayoutBounds(frame, new Rectangle(.5, .5, 0.8, 0.88));
            AbsoluteLayout.SetLayoutFlags(frame,
            AbsoluteLayoutFlags.All);
            layoutAbs.Children.Add(frame);

            Content = layoutAbs;
        }

        private void SignOut_Clicked()
        {
            // The confirmation dialog is opened from the main thread, because tap commands give no
            // guarantee about which thread they run on.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The await waits on the ContinueWith task, so the outer lambda ends only after
                // the answer has been checked and logout has run. A "No" answer does nothing, and
                // the menu stays open.
                await Utility.PopupYesNo("Sign Out", "Would you like to sign out?", "Yes", "No", true).ContinueWith((t) =>
                {
                    if (t.Result == true)
                    {
                        // Logout runs before the popups are removed, so the session is cleared
                        // even if closing the popups fails. The continuation may not run on the
                        // UI thread, so the popups are closed there.
                        Utility.logout();
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Navigation.PopAllPopupAsync(true);
                        });
                    }
                });
            });            
        }

        /// <summary>
        /// The pop is awaited before MainPage is replaced, so the menu popup is gone before
        /// FormUserDetails becomes the root page. ChargeHistory_Clicked follows the same order.
        /// </summary>
        private async void UserManagement_Clicked()
        {
            await Navigation.PopAllPopupAsync(true);
            Application.Current.MainPage = new FormUserDetails();
        }

        private async void Notifications_Clicked()
        {
            // Clearing every popup first, including this menu, means the notification popup
            // replaces the menu instead of stacking above it. The method itself awaits nothing;
            // all the work happens in the queued lambda.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PopAllPopupAsync(true);
                PopupNotificationOptions popup = new PopupNotificationOptions();
                await Navigation.PushPopupAsync(popup, true);
            });
        }
        
        private async void ChargeHistory_Clicked()
        {
            await Navigation.PopAllPopupAsync(true);
            Application.Current.MainPage = new FormChargeHistory();
        }

        private void Legal_Clicked()
        {
            // Device.OpenUri hands the address to the platform to open outside the app. The menu
            // stays open, and the result of the call is not checked.
            Device.OpenUri(new Uri("http://www.docs.example/Home/Terms"));
        }

        private void PrivacyPolicy_Clicked()
        {
            Device.OpenUri(new Uri("http://www.docs.example/Home/Policy"));
        }

        private void EoWeb_Clicked()
        {
            Device.OpenUri(new Uri("http://www.charging-site.example/"));
        }

        private async void Close_Clicked()
        {
            // Closes this menu along with any other open popups, with animation.
            await Navigation.PopAllPopupAsync(true);
        }

        /// <summary>
        /// Returning false keeps the popup open when the area outside the frame is tapped.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            return false;
        }
    }
}
