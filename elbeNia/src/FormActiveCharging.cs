/*
 * Shows one charging session as a column of titled values, each Label bound to its own
 * StringBinder, so a refresh only has to set strings. Appearing runs one refresh at once. When
 * this page is the main page, it also starts a 30-second timer guarded by the shared
 * App.siteRefreshTimerRunning flag, which OnDisappearing and the end of the session clear to stop
 * it. Each refresh swaps in the session the server now reports, reusing the charger and site
 * already loaded when the charger is the same, and loads whichever is missing. Session Options
 * opens PopupChargeMenu over the page.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace elbeNia
{
    /// <summary>
    /// Follows the user's charging session, refreshed from the server on a timer; returns to
    /// FormScanQR once the session has ended.
    /// </summary>
    class FormActiveCharging : ContentPage
    {
        /// <summary>
        /// Replaced on each successful refresh; its charger and site can carry over to the next
        /// one.
        /// </summary>
        EoSession session;
        AbsoluteLayout formLayout;
        StackLayout details;
        ContentView heading;
        StringBinder statusText, startText, powerText, costText, summaryText, updatedText;

        public FormActiveCharging(EoSession sessionIn)
        {
            session = sessionIn;

            formLayout = new AbsoluteLayout
            {
                BackgroundColor = Color.White,
                Padding = 2
            };

            heading = new ContentView();
            AbsoluteLayout.SetLayoutBounds(heading, new Rectangle(0.5, 0.02, 1, 0.2));
            AbsoluteLayout.SetLayoutFlags(heading, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(heading);

            // Must exist before the addDetail calls below, which add their lines to it. The call
            // order is the order on screen, with the summary placed between Estimated Cost and
            // Last Updated.
            details = new StackLayout
            {
                Padding = new Thickness(20, 0),
                Spacing = 12
            };
            statusText = addDetail("Status");
            startText = addDetail("Start Time");
            powerText = addDetail("Power Used");
            costText = addDetail("Estimated Cost");

            summaryText = new StringBinder();
            Label summary = new Label
            {
                TextColor = Color.Gray,
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                BindingContext = summaryText
            };
            summary.SetBinding(Label.TextProperty, "BoundString");
            details.Children.Add(summary);

            updatedText = addDetail("Last Updated");

            details.Children.Add(new Label
            {
                Text = T.translate("Unplug the car to automatically end the session"),
                TextColor = Color.Gray,
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center
            });
            AbsoluteLayout.SetLayoutBounds(details, new Rectangle(0.5, 0.55, 1, 0.6));
            AbsoluteLayout.SetLayoutFlags(details, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(details);

            // Shown until the first refresh replaces it; the other values start empty.
            statusText.BoundString = T.translate("Retrieving Status");

            ImageButton options = new ImageButton("button_frame.png", T.translate("Session Options"), new Rectangle(0.5, 0.985, 0.6, 0.13), formLayout);
            options.Clicked += Options_Clicked;

            Utility.AddGradientBar(ref formLayout);

            Content = Utility.fitStatus(formLayout);
        }

        /// <summary>
        /// Adds a titled line to the details and returns the binder of its value.
        /// </summary>
        StringBinder addDetail(string title)
        {
            StringBinder value = new StringBinder();
            Grid line = new Grid();
            // Column 0 holds the translated title and column 1 the value, aligned to the end.
            line.Children.Add(new Label { Text = T.translate(title), TextColor = Color.Black, FontSize = 16, FontFamily = App.ralewayMedium }, 0, 0);
            Label valueLabel = new Label
            {
                TextColor = Color.Black,
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.End,
                BindingContext = value
            };
            valueLabel.SetBinding(Label.TextProperty, "BoundString");
            line.Children.Add(valueLabel, 1, 0);
            details.Children.Add(line);
            return value;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            await Refresh();

            // One refresh timer at a time; it stops once this page is no longer shown.
            if (!App.siteRefreshTimerRunning && Application.Current.MainPage == this)
            {
                App.siteRefreshTimerRunning = true;
                // Returning false ends the timer for good, and returning true schedules the next
                // tick in 30 seconds. The refresh is started without being awaited, so the
                // callback returns at once.
                Device.StartTimer(TimeSpan.FromSeconds(30), () =>
                {
                    if (!App.siteRefreshTimerRunning || Application.Current.MainPage != this)
                    {
                        return false;
                    }
                    Refresh();
                    return true;
                });
            }
        }

        protected override void OnDisappearing()
        {
            // Clearing the flag makes the timer's next tick return false and stop.
            App.siteRefreshTimerRunning = false;
            base.OnDisappearing();
        }

        async Task Refresh()
        {
            EoSession latest = await EoRestController.mySession();
            // Unreachable server: the last values stay on screen.
            if (latest == null)
            {
                return;
            }
            // The session has ended. The flag is cleared so the timer stops on its next tick, and
            // the page gives way to FormScanQR.
            if (latest.type == "SESSION404")
            {
                App.siteRefreshTimerRunning = false;
                Application.Current.MainPage = new FormScanQR();
                return;
            }

            // Reusing the loaded charger and site spares two requests while the session stays on
            // the same charger. A different UID leaves latest as it was built, and a missing
            // charger or site is loaded below.
            if (session.charger != null && session.charger.UID == latest.UID)
            {
                latest.charger = session.charger;
                latest.site = session.site;
                latest.siteName = session.siteName;
            }
            session = latest;
            if (session.charger == null)
            {
                await session.loadCharger();
            }
            else
            {
                await session.charger.Refresh();
            }
            // The site is only tried once a charger is known.
            if (session.site == null && session.charger != null)
            {
                await session.loadSite();
            }

            if (session.site != null)
            {
                heading.Content = Utility.getSiteHeading(session.site, session.charger);
            }
            statusText.BoundString = T.translate(session.getStatus());
            // "g" gives the short date and time in the device culture. "0.00" keeps two decimals,
            // so 7.5 reads "7.50 kWh".
            startText.BoundString = session.getStartTime().ToString("g");
            powerText.BoundString = session.getKWH().ToString("0.00") + " " + T.translate("kWh");
            // Without a site there is no currency, so the cost keeps its last value.
            if (session.site != null)
            {
                costText.BoundString = Utility.getCurrencySymbol(session.site.curID) + session.getEstCost().ToString("0.00");
            }
            summaryText.BoundString = T.translate(session.getSummary());
            // "T" formats the long time of this refresh, so the user can see when the values last
            // changed.
            updatedText.BoundString = DateTime.Now.ToString("T");
        }

        async void Options_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new PopupChargeMenu());
        }
    }
}
