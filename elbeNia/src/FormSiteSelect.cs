/*
 * Lets the user find a charger by typing a QR code or serial, which is looked up as a single site,
 * or by free text. Results fill a scrolling list of tappable labels. Site entries lead to
 * SelectSite, which refetches the site and lists its chargers, and charger entries lead to
 * SelectCharger. selectedSite and selectedCharger carry the choice to Charge Options. That button
 * refreshes the charger and only opens FormChargeOptionsNew when its status code is 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace elbeNia
{
    /// <summary>
    /// "Find on Map": search for a site by name or town, or for a charger by its QR code or serial
    /// number, pick a charger of the site and go on to its charge options. Lists take the map's
    /// place.
    /// </summary>
    class FormSiteSelect : ContentPage
    {
        AbsoluteLayout formLayout;
        Entry searchEntry;
        StackLayout results;
        StringBinder selectionText;
        /// <summary>
        /// Both stay null until a choice is made, and each new search or site choice clears them.
        /// Charge Options needs both to be set.
        /// </summary>
        EoSite selectedSite;
        EoCharger selectedCharger;

        public FormSiteSelect()
        {
            // Makes the Return button of FormUserDetails come back to this page rather than to
            // FormScanQR.
            App.scanLast = false;

            formLayout = new AbsoluteLayout
            {
                BackgroundColor = Color.White,
                Padding = 2
            };

            searchEntry = new Entry
            {
                Placeholder = T.translate("QR code or search location"),
                FontFamily = App.ralewayLight
            };
            // A code saved while offline is ready to look up.
            if (StorageManager.checkKey("stored_QR"))
            {
                searchEntry.Text = (string)StorageManager.getKey("stored_QR");
            }
            AbsoluteLayout.SetLayoutBounds(searchEntry, new Rectangle(0.04, 0.03, 0.62, 0.08));
            AbsoluteLayout.SetLayoutFlags(searchEntry, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(searchEntry);

            ImageButton searchButton = new ImageButton("button_frame.png", T.translate("Search"), new Rectangle(0.96, 0.03, 0.3, 0.08), formLayout);
            searchButton.Clicked += Search_Clicked;

            selectionText = new StringBinder();
            Label selectionLabel = new Label
            {
                TextColor = Color.Black,
                FontSize = 16,
                FontFamily = App.ralewayMedium,
                HorizontalTextAlignment = TextAlignment.Center,
                BindingContext = selectionText
            };
            selectionLabel.SetBinding(Label.TextProperty, "BoundString");
            AbsoluteLayout.SetLayoutBounds(selectionLabel, new Rectangle(0.5, 0.13, 0.9, 0.06));
            AbsoluteLayout.SetLayoutFlags(selectionLabel, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(selectionLabel);

            results = new StackLayout
            {
                Padding = new Thickness(10, 0),
                Spacing = 12
            };
            ScrollView scroll = new ScrollView
            {
                Content = results
            };
            AbsoluteLayout.SetLayoutBounds(scroll, new Rectangle(0.5, 0.5, 0.94, 0.6));
            AbsoluteLayout.SetLayoutFlags(scroll, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(scroll);

            ImageButton backButton = new ImageButton("button_frame.png", T.translate("Back"), new Rectangle(0.06, 0.985, 0.48, 0.13), formLayout);
            backButton.Clicked += Back_Clicked;

            ImageButton optionsButton = new ImageButton("button_frame.png", T.translate("Charge Options"), new Rectangle(0.94, 0.985, 0.48, 0.13), formLayout);
            optionsButton.Clicked += ChargeOptions_Clicked;

            Utility.AddGradientBar(ref formLayout);

            Content = Utility.fitStatus(formLayout);
        }

        async void Search_Clicked(object sender, EventArgs e)
        {
            // Null text counts as empty. A recognised code is always searched; other text needs at
            // least three characters, so "ab" is refused and "abc" is searched.
            string text = (searchEntry.Text ?? "").Trim();
            bool isCode = Utility.CheckQRFormat(text);
            if (!isCode && text.Length < 3)
            {
                await Utility.PopupAlert("No Results Found", "Please add more search text.", "Close");
                return;
            }

            // The loading flag is set before the spinner is pushed, and RegisterCloseEvent is
            // called only after the push.
            PopupLoadingSpinner spinner = new PopupLoadingSpinner();
            App.loadingShowing = true;
            await Navigation.PushPopupAsync(spinner);
            spinner.RegisterCloseEvent();

            List<EoSite> sites = new List<EoSite>();
            string serial = null;
            // A code gives at most one site. A failed QR lookup or site fetch leaves the list
            // empty, so it ends in the no-results alert.
            if (isCode)
            {
                serial = Utility.ExtractQR(text);
                QRCode qrCode = await EoRestController.checkQR(serial);
                EoSite site = qrCode == null ? null : await EoRestController.getSite(qrCode.cpid);
                if (site != null)
                {
                    sites.Add(site);
                }
            }
            else
            {
                List<SiteModel> found = await EoRestController.searchSites(text);
                if (found != null)
                {
                    sites = found.Select(model => new EoSite(model)).ToList();
                }
            }

            // Sent once every lookup has finished and before the results are judged, so it also
            // goes out on the empty path.
            MessagingCenter.Send<App>((App)Application.Current, "LoadingComplete");

            if (sites.Count == 0)
            {
                await Utility.PopupAlert("No Results Found", "No matching charge point or location has been found.", "Close");
                return;
            }

            // The old selection and list are cleared only once there are new results; an empty
            // search keeps the previous ones.
            selectedSite = null;
            selectedCharger = null;
            selectionText.BoundString = "";
            results.Children.Clear();
            foreach (EoSite site in sites)
            {
                // Each foreach iteration has its own site variable, so each label's tap opens its
                // own site. Every entry gets the scanned serial, or null after a text search.
                addResult(site.location + ", " + site.town, () => SelectSite(site.cpid, serial));
            }
            // A charger's code leads straight to its site and the charger itself.
            if (serial != null)
            {
                // After a code lookup sites[0] is the only entry.
                await SelectSite(sites[0].cpid, serial);
            }
        }

        void addResult(string text, Func<Task> tapped)
        {
            Label result = new Label
            {
                Text = text,
                TextColor = Color.Black,
                FontSize = 16,
                FontFamily = App.ralewayLight
            };
            result.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () => await tapped())
            });
            results.Children.Add(result);
        }

        /// <summary>
        /// Shows a site's chargers with their status; selects the one with the given serial number.
        /// </summary>
        async Task SelectSite(int cpid, string serial)
        {
            // The site is fetched again by cpid rather than reusing the search result, and its
            // chargers must refresh before any are listed. A failure leaves the current list and
            // selection as they were.
            EoSite site = await EoRestController.getSite(cpid);
            if (site == null || !await site.RefreshChargers())
            {
                await Utility.PopupAlert("Chargers", "Unable to refresh chargers at this time. Please check your network connection.", "OK");
                return;
            }

            selectedSite = site;
            selectedCharger = null;
            selectionText.BoundString = site.location + ", " + site.town;
            results.Children.Clear();
            foreach (EoCharger charger in site.linkedChargers)
            {
                addResult(charger.SerialNo + " - " + charger.getStatus(), () => SelectCharger(charger));
            }
            // Find returns the first charger whose serial matches, or null, in which case nothing
            // is selected.
            EoCharger scanned = site.linkedChargers.Find(charger => charger.SerialNo == serial);
            if (scanned != null)
            {
                await SelectCharger(scanned);
            }
        }

        /// <summary>
        /// Returns a finished Task only to fit the Func&lt;Task&gt; that addResult takes.
        /// selectedSite is already set, because only SelectSite lists charger entries, and it does
        /// so after setting the site; the label reads, for example, "Station Road, Bath: ABC123".
        /// </summary>
        Task SelectCharger(EoCharger charger)
        {
            selectedCharger = charger;
            selectionText.BoundString = selectedSite.location + ", " + selectedSite.town + ": " + charger.SerialNo;
            return Task.CompletedTask;
        }

        async void ChargeOptions_Clicked(object sender, EventArgs e)
        {
            if (selectedSite == null || selectedCharger == null)
            {
                await Utility.PopupAlert("No Charger Selected", "Please select a site and charger before proceeding.", "OK");
                return;
            }

            // The charger is refreshed first, so the choice rests on its current status rather
            // than the one shown in the list.
            await selectedCharger.Refresh();
            // Code 2 opens the charge options and codes 1 and 3 explain why not. Any other code,
            // including unknown ones, gets the offline message.
            switch (selectedCharger.getStatusCode())
            {
                case 2:
                    Application.Current.MainPage = new FormChargeOptionsNew(selectedSite, selectedCharger);
                    break;
                case 1:
                    await Utility.PopupAlert("No Charger Connected", "Please ensure you are plugged in to the selected charge point and try again", "OK");
                    break;
                case 3:
                    await Utility.PopupAlert("Charge Point In Use", "The selected charge point is already in use", "OK");
                    break;
                default:
                    await Utility.PopupAlert("Charge Point Offline", "This charge point is currently offline. If your car is connected, please check this app later and confirm charge when it is back online. Your charge session will be free until this point.", "OK");
                    break;
            }
        }

        void Back_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new FormScanQR();
        }
    }
}
