using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace elbeNia
{
    /// <summary>
    /// Helpers shared by the pages: alerts, formats, QR codes, payment method and terms checks.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// A charge point's QR code holds its serial number, bare or as the last part of a link: "CP"
        /// and six digits. A Smarthome Mini's serial is "SM" and six digits.
        /// </summary>
        static readonly Regex chargePointSerial = new Regex("^CP[0-9]{6}$");
        static readonly Regex miniSerial = new Regex("^SM[0-9]{6}$");

        public static Task PopupAlert(string title, string message, string button, bool translate = true)
        {
            if (translate)
            {
                title = T.translate(title);
                message = T.translate(message);
                button = T.translate(button);
            }
            return Application.Current.MainPage.DisplayAlert(title, message, button);
        }

        /// <summary>
        /// True when the first choice is taken.
        /// </summary>
        public static Task<bool> PopupYesNo(string title, string message, string first, string second, bool translate)
        {
            if (translate)
            {
                title = T.translate(title);
                message = T.translate(message);
                first = T.translate(first);
                second = T.translate(second);
            }
            return Application.Current.MainPage.DisplayAlert(title, message, first, second);
        }

        /// <summary>
        /// The symbol of a currency code, or the code itself when no symbol is known.
        /// </summary>
        public static string getCurrencySymbol(string curID)
        {
            string symbol;
            if (curID != null && App.curSymbols != null && App.curSymbols.TryGetValue(curID, out symbol))
            {
                return symbol;
            }
            return curID;
        }

        /// <summary>
        /// Formats hundredths of the currency unit, for example 150 gives "1.50".
        /// </summary>
        public static string formatCurrency(int hundredths)
        {
            return ((decimal)hundredths / 100).ToString("0.00");
        }

        public static DateTime UnixToDate(int unixTime)
        {
            return DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime;
        }

        public static int GetUnixTime()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public static string GetLanguageCode()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }

        public static bool IsOnline()
        {
            return DependencyService.Get<IConnectionChecker>().checkConnection();
        }

        public static string ExtractQR(string qrText)
        {
            string text = qrText.Trim().TrimEnd('/');
            return text.Substring(text.LastIndexOf('/') + 1);
        }

        public static bool CheckQRFormat(string qrText)
        {
            return chargePointSerial.IsMatch(ExtractQR(qrText));
        }

        public static bool CheckNotMini(string qrText)
        {
            return !miniSerial.IsMatch(ExtractQR(qrText));
        }

        static bool isExpired(PayMethodShort card)
        {
            DateTime expire;
            return !DateTime.TryParse(card.expire, out expire) || expire.Date < DateTime.Today;
        }

        static bool hasValidCard(List<PayMethodShort> cards, int stid)
        {
            return cards != null && cards.Exists(card => card.stid == stid.ToString() && !isExpired(card));
        }

        /// <summary>
        /// Opens the card input for a payment account and completes when it closes.
        /// </summary>
        public static async Task openPaymentInput(INavigation navigation, int stid, bool update, bool loadDetails)
        {
            StripeKeyModel key = await EoRestController.getStripeKey(stid);
            if (key == null)
            {
                await PopupAlert("Card Error", "Unable to save payment method. Are you connected to the internet?", "Ok");
                return;
            }
            await showPopup(navigation, new PopupPaymentInput(new CardModel(), key.pKey, key.stid, update, loadDetails));
        }

        /// <summary>
        /// Shows a popup and completes when it closes.
        /// </summary>
        static async Task showPopup(INavigation navigation, PopupPage popup)
        {
            var closed = new TaskCompletionSource<bool>();
            popup.Disappearing += (sender, e) => closed.TrySetResult(true);
            await navigation.PushPopupAsync(popup);
            await closed.Task;
        }

        /// <summary>
        /// True when the user holds a valid card for the payment account of a site; otherwise offers
        /// to add or update one and checks again.
        /// </summary>
        public static async Task<bool> checkPayMethod(int cpid, int stid)
        {
            List<PayMethodShort> cards = await EoRestController.getPayMethods();
            if (hasValidCard(cards, stid))
            {
                return true;
            }
            if (cards == null)
            {
                return false;
            }
            bool expired = cards.Exists(card => card.stid == stid.ToString());
            string message = expired
                ? "Your payment method for charge points in this region has expired. You must update this in order to confirm your charging session. Would you like to update now?"
                : "You do not have a valid payment method on record for charge points in this region. This is required in order to confirm your charging session. Would you like to add one now?";
            if (!await PopupYesNo("Payment Method Expired", message, "Yes", "No", true))
            {
                return false;
            }
            await openPaymentInput(Application.Current.MainPage.Navigation, stid, expired, false);
            return hasValidCard(await EoRestController.getPayMethods(), stid);
        }

        /// <summary>
        /// Offers to replace the user's primary card when it has expired.
        /// </summary>
        public static async Task CheckUserPayMethods(INavigation navigation)
        {
            List<PayMethodShort> cards = await EoRestController.getPayMethods();
            if (cards != null && cards.Count > 0 && isExpired(cards[0]))
            {
                if (await PopupYesNo("Expired Payment Method", "Your primary payment method has expired and can no longer be used. This is required to use any public charge points. Would you like to add a new payment method?", "Yes", "No", true))
                {
                    await openPaymentInput(navigation, int.Parse(cards[0].stid), true, false);
                }
            }
        }

        /// <summary>
        /// Offers to add a card when the user has none.
        /// </summary>
        public static async Task initialCheckPayMethod(bool update)
        {
            List<PayMethodShort> cards = await EoRestController.getPayMethods();
            if (cards != null && cards.Count == 0)
            {
                if (await PopupYesNo("No Payment Details", "You have not registered a payment method for your account. This is required to use any public charge points. Would you like to enter this now?", "Yes", "No", true))
                {
                    await openPaymentInput(Application.Current.MainPage.Navigation, 0, update, false);
                }
            }
        }

        static bool newer(string latest, string agreed)
        {
            decimal latestVersion, agreedVersion;
            if (decimal.TryParse(latest, NumberStyles.Number, CultureInfo.InvariantCulture, out latestVersion) &&
                decimal.TryParse(agreed, NumberStyles.Number, CultureInfo.InvariantCulture, out agreedVersion))
            {
                return latestVersion > agreedVersion;
            }
            return !string.IsNullOrEmpty(latest) && latest != agreed;
        }

        /// <summary>
        /// Shows the updated terms and then the updated privacy policy when the user has not agreed
        /// to them yet; completes once they are answered.
        /// </summary>
        public static async Task checkTCPP(INavigation navigation)
        {
            if (App.userInfo != null && newer(App.userInfo.latestTC, App.userInfo.agreedTC))
            {
                await showPopup(navigation, new PopupTandCUpdate());
            }
            // A declined update signs the user out, which leaves no user to ask.
            if (App.userInfo != null && newer(App.userInfo.latestPP, App.userInfo.agreedPP))
            {
                await showPopup(navigation, new PopupPPUpdate());
            }
        }

        public static void pushRegister()
        {
            DependencyService.Get<IPushRegister>()?.register(App.userInfo.Email);
        }

        /// <summary>
        /// Forgets the token and the user, stops the session refresh and returns to sign-in.
        /// </summary>
        public static void logout()
        {
            StorageManager.deleteKey("token");
            App.userInfo = null;
            App.siteRefreshTimerRunning = false;
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage = new FormSignIn();
            });
        }

        /// <summary>
        /// Keeps a page's layout clear of the iOS status bar.
        /// </summary>
        public static View fitStatus(View layout)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                layout.Margin = new Thickness(0, 20, 0, 0);
            }
            return layout;
        }

        /// <summary>
        /// Adds the gradient strip across the top of a page.
        /// </summary>
        public static void AddGradientBar(ref AbsoluteLayout layout)
        {
            Image gradient = new Image
            {
                Source = "gradient_strip.png",
                Aspect = Aspect.Fill
            };
            AbsoluteLayout.SetLayoutBounds(gradient, new Rectangle(0.5, 0, 1, 0.01));
            AbsoluteLayout.SetLayoutFlags(gradient, AbsoluteLayoutFlags.All);
            layout.Children.Add(gradient);
        }

        /// <summary>
        /// The site's name and town, and the charger's serial number and status when one is given.
        /// </summary>
        public static StackLayout getSiteHeading(EoSite site, EoCharger charger)
        {
            StackLayout heading = new StackLayout
            {
                Padding = new Thickness(10, 10, 10, 0),
                Spacing = 2,
                BackgroundColor = Color.White
            };
            heading.Children.Add(new Label { Text = site.location, FontSize = 20, FontFamily = App.ralewayMedium, HorizontalTextAlignment = TextAlignment.Center });
            heading.Children.Add(new Label { Text = site.town, FontSize = 16, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center });
            if (charger != null)
            {
                heading.Children.Add(new Label { Text = charger.SerialNo + " - " + charger.getStatus(), FontSize = 16, FontFamily = App.ralewayLight, HorizontalTextAlignment = TextAlignment.Center });
            }
            return heading;
        }
    }
}
