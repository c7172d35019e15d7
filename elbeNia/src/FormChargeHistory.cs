/*
 * Shows a page listing past charging sessions. The constructor draws a static frame at once: a
 * bound "loading" label, column titles, a back button and a gradient bar. When the page appears,
 * OnAppearing awaits GetHistoryGrid, which fetches the session list and builds a grid of rows
 * topped by a totals row. It then adds that grid in a ScrollView on the main thread and blanks the
 * loading label. The titles grid and the history grid use the same column spans, so their columns
 * line up.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace elbeNia
{
    class FormChargeHistory : ContentPage
    {
        /// <summary>
        /// Root layout, kept as a field so OnAppearing can add the scrolling history grid once it
        /// is ready.
        /// </summary>
        AbsoluteLayout formLayout;
        /// <summary>
        /// Bound to the centred label; setting BoundString to an empty string hides the loading
        /// message without removing the label.
        /// </summary>
        StringBinder loadingText;

        public FormChargeHistory()
        {
            loadingText = new StringBinder();
            formLayout = new AbsoluteLayout
            {
                Padding = 2,
                BackgroundColor = Color.White
            };
            Label load = new Label
            {
                FontSize = 18,
                TextColor = Color.Black,
                FontFamily = App.ralewayMedium,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                BindingContext = loadingText
            };
            // The binding is set before BoundString is assigned, so the label picks up the
            // translated loading text through the binding.
            load.SetBinding(Label.TextProperty, "BoundString");
            loadingText.BoundString = T.translate("Loading charge history, please wait");

            Grid titles = GetColumnTitles();
 
            // Proportional bounds: the loading label is centred, and the titles take a strip near
            // the top; the history scroll fills the space between the titles and the back button.
            AbsoluteLayout.SetLayoutBounds(load, new Rectangle(0.5, 0.5, 0.9, 0.12));
            AbsoluteLayout.SetLayoutBounds(titles, new Rectangle(0.5, 0.02, 0.94, 0.08));
            AbsoluteLayout.SetLayoutFlags(load, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(titles, AbsoluteLayoutFlags.All);

            formLayout.Children.Add(load);
            formLayout.Children.Add(titles);

            // Button back
            ImageButton btn_goBack = new ImageButton("button_frame.png", T.translate("Return"), new Rectangle(0.5, 0.985, 0.48, 0.11), formLayout);
            btn_goBack.Clicked += GoBack_Clicked;

            Utility.AddGradientBar(ref formLayout);
            Content = Utility.fitStatus(formLayout); 
        }
        /// <summary>
        /// Because the grid comes from ContinueWith, the layout change is marshalled to the main
        /// thread. Each time the page appears, a fresh fetch is made and a new ScrollView is added.
        /// </summary>
        protected override async void OnAppearing()
        {
            await GetHistoryGrid().ContinueWith(t =>
            {
                // GetHistoryGrid returns a grid even when no history came back, so the loading
                // text is cleared in that case too, leaving only the titles.
                if(t.Result != null) Device.BeginInvokeOnMainThread(() =>
                {
                    ScrollView scroll = new ScrollView {
                        Content = t.Result
                    };
                    AbsoluteLayout.SetLayoutBounds(scroll, new Rectangle(0.5, 0.46, 0.94, 0.74));
                    AbsoluteLayout.SetLayoutFlags(scroll, AbsoluteLayoutFlags.All);
                    formLayout.Children.Add(scroll);
                    loadingText.BoundString = "";
                });
            });
        }

        /// <summary>
        /// Row 0 holds the totals and session i goes in row i + 1. Columns 0–3, 3–7 and 7–9 carry
        /// start time, site name and kWh, matching GetColumnTitles.
        /// </summary>
        async Task<Grid> GetHistoryGrid()
        {
            // History grid
            Grid historyGrid = new Grid();
            historyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            historyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            decimal totalPower = 0;
            decimal totalCost = 0;

            // The grid is filled inside the continuation, and the method returns only after that
            // continuation finishes. A null result leaves the grid with its two empty row
            // definitions and no children.
            await EoRestController.newSessionHistory().ContinueWith(t =>
            {
                if (t.Result != null)
                {
                    for (int i = 0; i < t.Result.Count; i++)
                    {
                        EoSession session = t.Result[i];
                        // One extra row per session, added beyond the two created up front.
                        historyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                        totalPower += session.getKWH();
                        totalCost += session.getEstCost();

                        // The format is the UI culture's short date pattern, a newline, then
                        // 24-hour HH:mm, so each cell shows the date above the time.
                        historyGrid.Children.Add(new Label
                        {
                            Text = session.PiTimeLoc.ToString(System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern + "\nHH:mm"),
                            TextColor = Color.Black,
                            FontSize = 14,
                            FontFamily = App.ralewayLight,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.Center,
                        }, 0, 3, i + 1, i + 2);
                        historyGrid.Children.Add(new Label
                        {
                            Text = session.siteName,
                            TextColor = Color.Black,
                            FontSize = 14,
                            FontFamily = App.ralewayLight,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.Center,
                        }, 3, 7, i + 1, i + 2);
                        // The per-session kWh uses default decimal formatting, while the total
                        // below is fixed to two decimals.
                        historyGrid.Children.Add(new Label
                        {
                            Text = session.getKWH().ToString(),
                            TextColor = Color.Black,
                            FontSize = 14,
                            FontFamily = App.ralewayLight,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.Center,
                        }, 7, 9, i + 1, i + 2);
                    }

                    historyGrid.Children.Add(new Label
                    {
                        Text = T.translate("Total"),
                        TextColor = Color.Black,
                        FontSize = 16,
                        FontFamily = App.ralewayMedium,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                    }, 3, 7, 0, 1);
                    // Sum of getKWH over all sessions, formatted "0.00": sessions of 1.5 and 2.25
                    // give "3.75", and an empty non-null list gives "0.00".
                    historyGrid.Children.Add(new Label
                    {
                        Text = totalPower.ToString("0.00"),
                        TextColor = Color.Black,
                        FontSize = 16,
                        FontFamily = App.ralewayLight,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                    }, 7, 9, 0, 1);
                }
            });
            return historyGrid;
        }
        /// <summary>
        /// A single-row grid whose column spans (0–3, 3–7, 7–9) match the history grid, giving nine
        /// columns in all.
        /// </summary>
        Grid GetColumnTitles()
        {
            Grid titleGrid = new Grid();
            titleGrid.Children.Add(new Label
            {
                Text = T.translate("Start Time"),
                TextColor = Color.Black,
                FontSize = 16,
                FontFamily = App.ralewayMedium,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            }, 0, 3, 0, 1);
            titleGrid.Children.Add(new Label
            {
                Text = T.translate("Location"),
                TextColor = Color.Black,
                FontSize = 16,
                FontFamily = App.ralewayMedium,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            }, 3, 7, 0, 1);
            titleGrid.Children.Add(new Label
            {
                Text = T.translate("Power (kWh)"),
                TextColor = Color.Black,
                FontSize = 16,
                FontFamily = App.ralewayMedium,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            }, 7, 9, 0, 1);
            return titleGrid;
        }

        /// <summary>
        /// Replaces MainPage outright rather than popping a navigation stack. App.scanLast picks
        /// the QR scan page or the site selection page.
        /// </summary>
        void GoBack_Clicked(Object sender, EventArgs e)
        {
            if (App.scanLast) 
                Application.Current.MainPage = new FormScanQR();
            else 
                Application.Current.MainPage = new FormSiteSelect();
        }
    }
}
