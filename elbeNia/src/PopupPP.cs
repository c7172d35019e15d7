/*
 * Asks a user on the sign-up form to accept or decline the Privacy Policy shown in a web page. The
 * WebView starts with zero size while a spinner runs, and both buttons are disabled. On the first
 * Navigated event the handler detaches itself, sizes the WebView into view, enables Decline,
 * enables Accept only if the page loaded, and stops the spinner. Accept sets the shared
 * App.acceptedPP flag, closes every popup and then calls CheckTandC on the sign-up form that
 * created this popup. Decline clears the flag and closes every popup.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;

namespace elbeNia
{
    class PopupPP : PopupPage
    {
        /// <summary>
        /// The sign-up form that opened this popup; only Accept calls back into it.
        /// </summary>
        FormSignUp signUpForm;

        ActivityIndicator loadingIndicator;

        WebView agreement;

        AbsoluteLayout popupContent;

        AbsoluteLayout frameContainer;

        ImageButton accept;
        ImageButton decline;

        public PopupPP(FormSignUp fsu)
        {
            signUpForm = fsu;

            popupContent = new AbsoluteLayout
            {
                Padding = new Thickness(2),
            };

            Label top_label = new Label
            {
                Text = T.translate("Please read the Privacy Policy"),
                FontSize = 16,
                FontFamily = App.ralewayMedium,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            };
            // Title band across the top: horizontally centred, 85% of the width and 16% of the
            // height.
            AbsoluteLayout.SetLayoutBounds(top_label, new Rectangle(0.5, 0, 0.85, 0.16));
            AbsoluteLayout.SetLayoutFlags(top_label, AbsoluteLayoutFlags.All);

            if (Device.OS == TargetPlatform.Android)
            {
                top_label.FontSize = 14;
            }

            popupContent.Children.Add(top_label);

            //"Loading"
            loadingIndicator = new ActivityIndicator
            {
                Color = new Color(0.36, 0.437, 0.835, 1)
            };
            // Centred spinner, 15% by 15%, visible while the WebView still has zero size.
            AbsoluteLayout.SetLayoutBounds(loadingIndicator, new Rectangle(0.5, 0.5, 0.15, 0.15));
            AbsoluteLayout.SetLayoutFlags(loadingIndicator, AbsoluteLayoutFlags.All);
            popupContent.Children.Add(loadingIndicator);

            loadingIndicator.IsRunning = true;

            //Main html page
            agreement = new WebView
            {
                Source = "http://www.portalhost.example/Home/Policy",
            };
            // Zero width and height keep the WebView hidden until Agreement_Navigated gives it
            // real bounds.
            AbsoluteLayout.SetLayoutBounds(agreement, new Rectangle(0, 0, 0, 0));
            AbsoluteLayout.SetLayoutFlags(agreement, AbsoluteLayoutFlags.All);
            popupContent.Children.Add(agreement);
            agreement.Navigated += Agreement_Navigated;

            // Accept sits at the bottom right (x 0.94) and Decline at the bottom left (x 0.06),
            // each 48% wide and 14% tall.
            accept = new ImageButton("button_frame.png", T.translate("Accept"), new Rectangle(0.94, 0.99, 0.48, 0.14), popupContent);
            accept.Clicked += Accept_Clicked;

            decline = new ImageButton("button_frame.png", T.translate("Decline"), new Rectangle(0.06, 0.99, 0.48, 0.14), popupContent);
            decline.Clicked += Decline_Clicked;

            frameContainer = new AbsoluteLayout
            {
                Padding = new Thickness(2),
            };

            Frame aFrame = new Frame
            {
                Content = popupContent,
                Padding = new Thickness(0)
            };


            // The frame is centred and covers 96% of the width and 84% of the height of the page.
            AbsoluteLayout.SetLayoutBounds(aFrame, new Rectangle(0.5, 0.5, 0.96, 0.84));
            AbsoluteLayout.SetLayoutFlags(aFrame, AbsoluteLayoutFlags.All);

            frameContainer.Children.Add(aFrame);

            // Both buttons stay disabled until the page has finished its first navigation, so no
            // choice can be made before it loads.
            decline.disable();
            accept.disable();

            Content = frameContainer;
        }

        /// <summary>
        /// Detaching the handler means only the first navigation lays out the page; links followed
        /// inside the WebView do not run this again.
        /// </summary>
        private void Agreement_Navigated(object sender, WebNavigatedEventArgs e)
        {
            //Choice text
            agreement.Navigated -= Agreement_Navigated;

            Device.BeginInvokeOnMainThread(() =>
            {
                decline.enable();
                // A page that failed to load can only be declined.
                if (e.Result == WebNavigationResult.Success)
                {
                    accept.enable();
                }

                // Places the WebView between the title and the buttons: centred, with its top area
                // at 0.44 vertically, 96% wide and 76% tall.
                AbsoluteLayout.SetLayoutBounds(agreement, new Rectangle(0.5, 0.44, 0.96, 0.76)); 

                Content = frameContainer;

                loadingIndicator.IsRunning = false;
            });
        }

        private async void Accept_Clicked(object sender, EventArgs e)
        {
            // App.acceptedPP is shared static state, set before the popups close so the sign-up
            // form sees it.
            App.acceptedPP = true;
            // Pops every popup on the stack, not just this one, and waits for it before calling
            // back into the form.
            await Navigation.PopAllPopupAsync(true);
            signUpForm.CheckTandC();
        }

        private async void Decline_Clicked(object sender, EventArgs e)
        {
            // The form is not called back on decline; only the flag records the refusal.
            App.acceptedPP = false;
            await Navigation.PopAllPopupAsync(true);
        }
    }
}
