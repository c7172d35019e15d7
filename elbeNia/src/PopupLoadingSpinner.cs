/*
 * Shows a small modal spinner popup centred on the screen and closes it on whichever comes first:
 * a "LoadingComplete" message sent with the current App as sender, or a 10-second timer. Both
 * triggers are wired only by RegisterCloseEvent, so a caller must show the popup and then call it,
 * or nothing closes the spinner. Both triggers end in Close, which runs on the main thread and
 * uses the activelyLoading flag so only the first one pops the page. Close also clears the shared
 * App.loadingShowing flag, and taps on the background never dismiss it.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;

namespace elbeNia
{
    class PopupLoadingSpinner : PopupPage
    {
        ActivityIndicator loadingIndicator;

        AbsoluteLayout popupContent;

        AbsoluteLayout frameContainer;

        bool activelyLoading;

        public PopupLoadingSpinner()
        {
            popupContent = new AbsoluteLayout
            {
                Padding = new Thickness(2),
            };

            //"Loading"
            loadingIndicator = new ActivityIndicator
            {
                Color = new Color(0.36, 0.437, 0.835, 1),
            };

            // Proportional bounds: the spinner is centred (0.5, 0.5) and fills the whole
            // popupContent (1 by 1).
            AbsoluteLayout.SetLayoutBounds(loadingIndicator, new Rectangle(0.5, 0.5, 1, 1));
            AbsoluteLayout.SetLayoutFlags(loadingIndicator, AbsoluteLayoutFlags.All);
            popupContent.Children.Add(loadingIndicator);

            loadingIndicator.IsRunning = true;

            frameContainer = new AbsoluteLayout
            {
                Padding = new Thickness(2),
            };



            Frame aFrame = new Frame
            {
                Content = popupContent,
                Padding = new Thickness(0)
            };

            // The frame is centred and takes 20% of the width and 11.25% of the height of the
            // page.
            AbsoluteLayout.SetLayoutBounds(aFrame, new Rectangle(0.5, 0.5, 0.2, 0.1125));
            AbsoluteLayout.SetLayoutFlags(aFrame, AbsoluteLayoutFlags.All);

            frameContainer.Children.Add(aFrame);

            // Starts true so the first close request from either the message or the timer is acted
            // on.
            activelyLoading = true;

            Content = frameContainer;
        }

        public void RegisterCloseEvent()
        {
            // Each call adds a subscription keyed on the current App instance; Close removes it,
            // so a late message after closing is not handled.
            MessagingCenter.Subscribe<App>((App)Application.Current, "LoadingComplete", (sender) =>
            {
                //Bug in popup library about closing > 2 popups at once, I am therefore handling this manually.
                Close();
            });

            // The timer is a fallback so the popup still closes if no "LoadingComplete" message is
            // ever sent.
            StartTimer();
        }

        void StartTimer()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Fires once after 10 seconds because TimerClose returns false.
                Device.StartTimer(new TimeSpan(0, 0, 0, 10), TimerClose);
            });
        }

        void Close()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // A close queued twice, by the message and the timer, pops only once.
                if (!activelyLoading)
                {
                    return;
                }

                // Unsubscribing before popping stops a later "LoadingComplete" message from
                // reaching this already-closed page.
                MessagingCenter.Unsubscribe<App>((App)Application.Current, "LoadingComplete");
                try
                {
                    Navigation.PopPopupAsync(true);
                }
                catch
                {

                }

                // Cleared together with activelyLoading, so other code reading App.loadingShowing
                // sees the spinner as gone.
                App.loadingShowing = false;

                activelyLoading = false;

            });
        }

        /// <summary>
        /// Returning false stops Device.StartTimer from repeating; if the message already closed
        /// the popup, this does nothing.
        /// </summary>
        bool TimerClose()
        {
            if(activelyLoading)
            {
                Close();
            }
            return false;
        }

        /// <summary>
        /// Returning false keeps the popup open when the user taps outside the frame.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            return false;
        }
    }
}
